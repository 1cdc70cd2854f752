/*
 * Exercises the title screen, the door spawn point and the sign's information panel by building
 * their objects by hand, wiring their fields, and stepping frames through Host.Frame, either with
 * no key or with one key. The PlayerPrefs key "porta" is the state these screens share: entering
 * the door sets it to 1, and a freshly built scene reads it to decide where the player starts.
 * LoadDoorScene calls Host.Reset before rebuilding, so two loads in one test act like a scene
 * reload, and the asserts rely on "porta" surviving that reset.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void SpaceLeavesTheTitleAndStartsTheGameOnce()
    {
        var tela = new GameObject("TelaInicio");
        var pause = Add<PauseMenu>("Pause");
        pause.enabled = false;
        GameObject jeff = Player().gameObject;
        jeff.SetActive(false);
        var menu = Add<TelaMenu>("Menu");
        menu.tela = tela;
        menu.personagem = jeff;
        menu.pause = pause;
        PlayerPrefs.SetInt("porta", 1);

        // Time is zeroed first so the assert shows that the menu's first frame restores normal
        // time by itself.
        Time.timeScale = 0;
        Host.Frame();
        Assert.Equal(1, Time.timeScale);

        Host.Frame(KeyCode.Space);
        Assert.False(tela.activeSelf);
        Assert.True(pause.enabled);
        Assert.True(jeff.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("porta"));

        // Zeroing time again must now stick, which shows the title logic stops restoring time once
        // the game has started.
        Time.timeScale = 0;
        Host.Frame();
        Assert.Equal(0, Time.timeScale);

        // The flag is put back before a second Space press, so the assert checks that the press no
        // longer clears it.
        PlayerPrefs.SetInt("porta", 1);
        Host.Frame(KeyCode.Space);
        Assert.Equal(1, PlayerPrefs.GetInt("porta"));
    }

    /// <summary>
    /// These fields hold the objects of the latest LoadDoorScene call, so tests inspect whichever
    /// load ran last.
    /// </summary>
    SpawnPoint door;
    GameObject tela;
    GameObject fade;
    GameObject ponto;

    // A (re)loaded scene with the door at (3, 40) and the player somewhere else.
    movimentoPlayer LoadDoorScene()
    {
        Host.Reset();
        movimentoPlayer jeff = Player();
        tela = new GameObject("TelaInicio");
        fade = new GameObject("FadeOut");
        ponto = new GameObject("PlayerPoint");
        fade.SetActive(false);
        ponto.SetActive(false);
        door = Add<SpawnPoint>("Porta");
        door.transform.position = new Vector3(3, 40, 0);
        door.player = jeff.transform;
        door.telaInicio = tela;
        door.fadeOut = fade;
        door.playerPoint = ponto;
        door.pause = Add<PauseMenu>("Pause");
        door.pause.enabled = false;
        // One frame lets the door read "porta" and place the player before the caller asserts
        // anything.
        Host.Frame();
        return jeff;
    }

    [Fact]
    public void TheDoorSavesItsPlaceAndAStartThereGoesBackToIt()
    {
        movimentoPlayer jeff = LoadDoorScene();
        Enter(door, jeff);
        Assert.Equal(1, PlayerPrefs.GetInt("porta"));

        jeff = LoadDoorScene();
        // On the second load "porta" is 1, so the player is moved onto the door at (3, 40), and
        // the title is skipped.
        Assert.Equal(new Vector3(3, 40, 0), jeff.transform.position);
        Assert.False(tela.activeSelf);
        Assert.True(fade.activeSelf);
        Assert.True(ponto.activeSelf);
        Assert.True(door.pause.enabled);
    }

    [Fact]
    public void LeavingTheDoorMakesTheNextStartAtTheMountainBase()
    {
        movimentoPlayer jeff = LoadDoorScene();
        Assert.Equal(Vector3.zero, jeff.transform.position);
        Enter(door, jeff);
        // Leaving the door clears "porta", so the next load puts the player at the fixed base
        // (-5.22, -3.68) and shows the title.
        Exit(door, jeff);
        Assert.Equal(0, PlayerPrefs.GetInt("porta"));

        jeff = LoadDoorScene();
        Assert.Equal(new Vector3(-5.22f, -3.68f, 0), jeff.transform.position);
        Assert.True(tela.activeSelf);
        Assert.False(fade.activeSelf);
        Assert.False(door.pause.enabled);
    }

    [Fact]
    public void EOpensTheInformationPanelAndSpaceGivesControlBack()
    {
        movimentoPlayer jeff = Player();
        var corpo = jeff.GetComponent<Rigidbody2D>();
        var pause = Add<PauseMenu>("Pause");
        var tela = new GameObject("Painel");
        tela.SetActive(false);
        var placa = Add<abrirPainel>("Placa");
        Add<AudioSource>(placa.gameObject);
        placa.tela = tela;
        placa.personagem = jeff;
        placa.pause = pause;
        placa.playerRigidbody = corpo;
        var voltar = Add<voltarNormal>(tela);
        voltar.tela = tela;
        voltar.personagem = jeff;
        voltar.pause = pause;
        voltar.playerRigidbody = corpo;
        var caixa = Add<DesligarCaixa>("Caixa");
        caixa.tela = new GameObject("TelaCaixa");

        // E is pressed before the player touches the sign, so nothing may open.
        Host.Frame(KeyCode.E);
        Assert.False(tela.activeSelf);
        Assert.False(caixa.tela.activeSelf);

        Enter(placa, jeff);
        // An upward velocity is set before opening, so the zero check shows that the panel stops
        // the body.
        corpo.velocity = new Vector2(0, 3);
        Host.Frame();
        Host.Frame(KeyCode.E);
        Assert.True(tela.activeSelf);
        Assert.Equal(Vector2.zero, corpo.velocity);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, corpo.constraints);
        Assert.False(jeff.enabled);
        Assert.False(pause.enabled);

        // An empty frame separates the opening E from the closing Space press.
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.False(tela.activeSelf);
        Assert.True(jeff.enabled);
        Assert.True(pause.enabled);
        // Closing brings back the rotation-only freeze rather than removing all constraints.
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, corpo.constraints);
    }
}
