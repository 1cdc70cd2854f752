/*
 * Checks scoring and the record files. Pontuao turns the best height into points and level
 * unlocks, TabelaDePontaocao keeps the top three, and VerficarNovoRecorde and voltarFinal merge
 * the last run into them. All of them share two text files under Application.dataPath, the current
 * run and a comma-separated top three. Save writes both files before a script's first frame reads
 * them. After a merge the run file holds 0.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    /// <summary>
    /// recorde.txt holds the current run's height and melhoresRecordes.txt the top three, both in a
    /// Recordes folder.
    /// </summary>
    static string Run => Path.Combine(Application.dataPath, "Recordes", "recorde.txt");
    static string Best => Path.Combine(Application.dataPath, "Recordes", "melhoresRecordes.txt");

    static void Save(string run, string best)
    {
        // The folder is created first, since File.WriteAllText does not create directories.
        Directory.CreateDirectory(Path.GetDirectoryName(Run));
        File.WriteAllText(Run, run);
        File.WriteAllText(Best, best);
    }

    static Pontuao Score(Transform player)
    {
        var pontos = Add<Pontuao>("Pontos");
        pontos.scoreText = Text("TextoPontos");
        pontos.player = player;
        // GaviaoSpawner starts disabled so the test can see Pontuao switch it on.
        pontos.nivel01 = Add<GaviaoSpawner>("GaviaoSpawner");
        pontos.nivel01.enabled = false;
        return pontos;
    }

    [Fact]
    public void ScoreShowsTheBestWholeHeightSavesItAndOpensTheNextLevels()
    {
        var jeff = new GameObject("Jeff");
        jeff.transform.position = new Vector3(0, -3, 0);
        Pontuao pontos = Score(jeff.transform);
        pontos.objetoParaPosicionar = new GameObject("Topo");
        pontos.objetoParaPosicionar.SetActive(false);
        // A start at y -3 shows 0, so negative heights do not count.
        Host.Frame();
        Assert.Equal("Pontos: 0", pontos.scoreText.text);

        // The score is the highest height reached, cut to a whole number. 15.7 shows 15 even after
        // falling back to 5, and that value is written to recorde.txt.
        jeff.transform.position = new Vector3(1, 15.7f, 0);
        Host.Frame();
        jeff.transform.position = new Vector3(1, 5, 0);
        Host.Frame();
        Assert.Equal("Pontos: 15", pontos.scoreText.text);
        Assert.Equal("15", File.ReadAllText(Run));
        Assert.False(pontos.nivel01.enabled);

        // Height 30 turns on the GaviaoSpawner; 15 did not.
        jeff.transform.position = new Vector3(1, 30, 0);
        Host.Frame();
        Assert.True(pontos.nivel01.enabled);

        // At 80 the hidden object is activated and moved to (1, 99, 0), keeping the player's x. A
        // later frame at 85 does not move it again.
        jeff.transform.position = new Vector3(1, 80, 0);
        Host.Frame();
        Assert.True(pontos.objetoParaPosicionar.activeSelf);
        Assert.Equal(new Vector3(1, 99, 0), pontos.objetoParaPosicionar.transform.position);
        jeff.transform.position = new Vector3(1, 85, 0);
        Host.Frame();
        Assert.Equal(new Vector3(1, 99, 0), pontos.objetoParaPosicionar.transform.position);
    }

    [Fact]
    public void ARunBelowTheSavedRecordLeavesItAlone()
    {
        // The saved record 50 is above this run's 20, so recorde.txt keeps 50 while the text still
        // shows 20.
        Save("50", "0,0,0");
        var jeff = new GameObject("Jeff");
        Pontuao pontos = Score(jeff.transform);
        jeff.transform.position = new Vector3(0, 20, 0);
        Host.Frame();
        Assert.Equal("Pontos: 20", pontos.scoreText.text);
        Assert.Equal("50", File.ReadAllText(Run));
    }

    static TabelaDePontaocao Table()
    {
        var tabela = Add<TabelaDePontaocao>("Tabela");
        tabela.melhor1Text = Text("Primeiro");
        tabela.melhor2Text = Text("Segundo");
        tabela.melhor3Text = Text("Terceiro");
        // One frame lets the table load the file and fill its texts.
        Host.Frame();
        return tabela;
    }

    static void AssertShown(TabelaDePontaocao tabela, int first, int second, int third)
    {
        Assert.Equal("Primeiro Lugar: " + first, tabela.melhor1Text.text);
        Assert.Equal("Segundo Lugar: " + second, tabela.melhor2Text.text);
        Assert.Equal("Terceiro Lugar: " + third, tabela.melhor3Text.text);
    }

    [Fact]
    public void TheTableShowsTheTopThreeAndTakesAScoreThatBeatsThirdPlace()
    {
        // Order in the file does not matter: 40, 90, 70 are shown from the highest down.
        Save("0", "40,90,70");
        TabelaDePontaocao tabela = Table();
        AssertShown(tabela, 90, 70, 40);

        // 60 beats third place 40 and replaces it, and the file is rewritten in shown order. A
        // second 60 only ties third and changes nothing.
        tabela.AdicionarPontuacao(60);
        AssertShown(tabela, 90, 70, 60);
        Assert.Equal("90,70,60", File.ReadAllText(Best));
        tabela.AdicionarPontuacao(60);
        Assert.Equal("90,70,60", File.ReadAllText(Best));
    }

    [Fact]
    public void TheTableCountsMissingOrUnreadableFieldsAsZeroAndWritesAFileWhenThereIsNone()
    {
        AssertShown(Table(), 0, 0, 0);
        Assert.Equal("0,0,0", File.ReadAllText(Best));

        Host.Reset();
        // The unreadable abc and the missing third field both count as 0.
        File.WriteAllText(Best, "50,abc");
        AssertShown(Table(), 50, 0, 0);
    }

    [Fact]
    public void EInRangeResetsTheTableAndThePanelShowsIt()
    {
        Save("0", "90,70,60");
        TabelaDePontaocao tabela = Table();
        var reset = Add<resetarRecorde>("Reset");
        reset.audio = Add<AudioSource>(reset.gameObject);
        reset.tabelaDePontuacao = tabela;
        movimentoPlayer jeff = Player();
        Host.Frame();
        Enter(reset, jeff);
        // E pressed in range clears the top three to zeros in the file and in the texts.
        Host.Frame(KeyCode.E);
        Host.Frame();
        Assert.Equal("0,0,0", File.ReadAllText(Best));
        AssertShown(tabela, 0, 0, 0);
    }

    static VerficarNovoRecorde Check(string run, string best)
    {
        Save(run, best);
        var verificar = Add<VerficarNovoRecorde>("Verificar");
        verificar.recordeText = Text("Recorde");
        verificar.painel = new GameObject("PainelRecorde");
        verificar.gameOver = new GameObject("GameOver");
        Host.Frame();
        return verificar;
    }

    [Fact]
    public void ARunThatEntersTheTopThreeShowsTheRecordThenGameOverOnSpace()
    {
        // 65 beats third place 60. The panel shows it, the game over object is hidden, 65 takes
        // third place, and recorde.txt is reset to 0.
        VerficarNovoRecorde verificar = Check("65", "90,70,60");
        Assert.True(verificar.painel.activeSelf);
        Assert.False(verificar.gameOver.activeSelf);
        Assert.Equal("65", verificar.recordeText.text);
        Assert.Equal("90,70,65", File.ReadAllText(Best));
        Assert.Equal("0", File.ReadAllText(Run));

        // Space closes the record panel and shows game over.
        Host.Frame(KeyCode.Space);
        Assert.False(verificar.painel.activeSelf);
        Assert.True(verificar.gameOver.activeSelf);
    }

    [Theory]
    [InlineData("70")]
    [InlineData("50")]
    public void ARunEqualToATableScoreOrBelowGoesStraightToGameOver(string run)
    {
        VerficarNovoRecorde verificar = Check(run, "90,70,60");
        Assert.False(verificar.painel.activeSelf);
        Assert.True(verificar.gameOver.activeSelf);
        Assert.Equal("90,70,60", File.ReadAllText(Best));
        Assert.Equal("0", File.ReadAllText(Run));
    }

    [Fact]
    public void TheEndingMergesTheRunThenATouchMergesTheClimbSinceAndLoadsFase()
    {
        Save("75", "90,70,60");
        var final = Add<voltarFinal>("Final");
        var fade = Add<Animator>(final.gameObject);
        Set(final, "animacao", fade);
        final.painel = new GameObject("Painel");
        final.painel.SetActive(false);
        final.fase = "Creditos";
        // On its first frame voltarFinal merges the saved run 75 into the table, giving 90, 75,
        // 70, and clears the run.
        Host.Frame();
        Assert.Equal("90,75,70", File.ReadAllText(Best));
        Assert.Equal("0", File.ReadAllText(Run));

        // A new run of 80 is merged when the player touches, giving 90, 80, 75. The fade starts at
        // once, and the scene is asked for at 2 s.
        File.WriteAllText(Run, "80");
        Enter(final, Player());
        Assert.Equal("90,80,75", File.ReadAllText(Best));
        Assert.Equal("0", File.ReadAllText(Run));
        Assert.True(fade.GetBool("EfeitoFade"));
        Assert.True(final.painel.activeSelf);
        Host.Run(1.9f);
        Assert.Null(AskedScene);
        Host.Run(0.1f);
        Assert.Equal("Creditos", AskedScene);
    }

    [Fact]
    public void ToqueFinalStartsTheMountainAtOnceAndTheScreenLater()
    {
        var toque = Add<ToqueFinal>("Toque");
        toque.montanha = Add<Animator>("Montanha");
        toque.tela = Add<Animator>("Tela");
        Host.Frame();
        // The mountain animator's sim is set on touch, the screen's nao only after 4.5 s.
        Enter(toque, Player());
        Assert.True(toque.montanha.GetBool("sim"));
        Host.Run(4.4f);
        Assert.False(toque.tela.GetBool("nao"));
        Host.Run(0.1f);
        Assert.True(toque.tela.GetBool("nao"));
    }
}
