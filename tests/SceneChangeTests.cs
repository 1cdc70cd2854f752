/*
 * Checks the scripts that end or leave a level: the game over screen with its music fade and
 * buttons, the door that needs E, the transition and game over zones, the mute button, the volume
 * sliders and the music switch. AskedScene holds the scene a script asked for. Delays are checked
 * by running just short of the expected time and then past it. Music builds the tagged object the
 * music scripts work with.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class SceneChangeTests : GameTest
{
    // The object tagged "musica" with its two music sources: menu first, mountain second.
    static (som, AudioSource, AudioSource) Music()
    {
        var musica = new GameObject("Musica") { tag = "musica" };
        var menu = Add<AudioSource>(musica);
        var montanha = Add<AudioSource>(musica);
        // Both clips are long and loop, so they keep playing for the whole test.
        menu.clip = montanha.clip = Clip(60);
        menu.loop = montanha.loop = true;
        // Only the mountain track starts, as it would during a level.
        montanha.Play();
        return (Add<som>(musica), menu, montanha);
    }

    [Fact]
    public void GameOverFadesTheMountainMusicAndItsButtonsEndTheFadeAndSwitchMusicAndScene()
    {
        var (_, menu, montanha) = Music();
        var tela = Add<GameOver>("GameOver");
        tela.painel = new GameObject("Painel");
        tela.painel.SetActive(false);
        // After one frame the fade starts. The mountain volume halves after 1 s and reaches 0 by
        // 2.1 s, which fits a 2 s fade from 1.
        Host.Frame();
        Host.Run(1);
        Assert.Equal(0.5f, montanha.volume, 1);
        Host.Run(1.1f);
        Assert.Equal(0, montanha.volume);

        // Menu ends the fade, restores volume 1, swaps to the menu track and shows the panel. It
        // asks for the scene 3 s later, not at 2.9 s.
        tela.Menu("Menu");
        Assert.False(montanha.isPlaying);
        Assert.True(menu.isPlaying);
        Assert.Equal(1, montanha.volume);
        Assert.True(tela.painel.activeSelf);
        Host.Run(2.9f);
        Assert.Null(AskedScene);
        Host.Run(0.1f);
        Assert.Equal("Menu", AskedScene);

        // Montanha swaps the tracks back and asks for its scene after the same 3 s.
        tela.Montanha("Montanha");
        Assert.False(menu.isPlaying);
        Assert.True(montanha.isPlaying);
        Host.Run(3);
        Assert.Equal("Montanha", AskedScene);

        bool quit = false;
        // The quitting handler records that sair asked the application to quit.
        Application.quitting += () => quit = true;
        PlayerPrefs.SetInt("porta", 1);
        tela.sair();
        Assert.True(quit);
        Assert.Equal(0, PlayerPrefs.GetInt("porta"));

        // On a fresh scene, pressing Montanha 1 s into the fade stops it: the volume is back at 1
        // and stays there.
        Host.Reset();
        (_, _, montanha) = Music();
        tela = Add<GameOver>("GameOver");
        tela.painel = new GameObject("Painel");
        Host.Run(1);
        tela.Montanha("Montanha");
        Host.Run(1.1f);
        Assert.Equal(1, montanha.volume);
    }

    [Fact]
    public void EInRangeLoadsFaseAfterTheFadeAndASecondEStartsNoSecondLoad()
    {
        var porta = Add<LoadInteractive>("Porta");
        var som = Add<AudioSource>(porta.gameObject);
        som.clip = Clip(1);
        var fade = Add<Animator>(porta.gameObject);
        Set(porta, "animacao", fade);
        porta.painel = new GameObject("Painel");
        porta.painel.SetActive(false);
        porta.fase = "Torre";
        movimentoPlayer jeff = Player();
        // Before the player enters the trigger, E does nothing.
        Host.Frame(KeyCode.E);
        Assert.False(porta.painel.activeSelf);

        Enter(porta, jeff);
        Host.Frame();
        // In range, E plays the sound, sets EfeitoFade and shows the panel.
        Host.Frame(KeyCode.E);
        Assert.True(som.isPlaying);
        Assert.True(fade.GetBool("EfeitoFade"));
        Assert.True(porta.painel.activeSelf);
        // Changing fase and pressing E again must not start a second load: after 2 s the requested
        // scene is still Torre.
        porta.fase = "Outra";
        Host.Frame();
        Host.Frame(KeyCode.E);
        Host.Run(2);
        Assert.Equal("Torre", AskedScene);
    }

    [Fact]
    public void TouchingTheTransitionLoadsFaseAfterItsFade()
    {
        var passagem = Add<transicao>("Transicao");
        var fade = Add<Animator>(passagem.gameObject);
        Set(passagem, "animacao", fade);
        passagem.painel = new GameObject("Painel");
        passagem.painel.SetActive(false);
        passagem.fase = "Montanha";
        Host.Frame();
        // Touching the transition starts the fade at once. The load comes at 1.8 s, not at 1.7 s.
        Enter(passagem, Player());
        Assert.True(fade.GetBool("EfeitoFade"));
        Assert.True(passagem.painel.activeSelf);
        Host.Run(1.7f);
        Assert.Null(AskedScene);
        Host.Run(0.1f);
        Assert.Equal("Montanha", AskedScene);
    }

    [Fact]
    public void LoadGameOverMarksTheHawkAndAsksForGameOver()
    {
        var zona = Add<LoadGameOver>("Zona");
        // Entering the zone stores 2 under GameOver and asks for the GameOver scene at once.
        Enter(zona, Player());
        Assert.Equal(2, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal("GameOver", AskedScene);
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutes()
    {
        AudioListener.volume = 1;
        var botao = Add<ButtonSom>("Botao");
        // Each call flips the global AudioListener volume between 1 and 0.
        botao.VolumeGame();
        Assert.Equal(0, AudioListener.volume);
        botao.VolumeGame();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void TheSlidersShowTheSavedVolumesAndChangeThemThroughSom()
    {
        var (som, menu, montanha) = Music();
        var efeito = Add<AudioSource>("Efeito");
        var paineis = new GameObject("Paineis");
        GameObject painelSlider = Child(paineis, "Slider");
        var musicSlider = Add<Slider>(Child(painelSlider, "MusicSlider"));
        var effectSlider = Add<Slider>(Child(painelSlider, "EffectSlider"));
        // Once the first frame has run, the saved VolumeMusica and VolumeEfeito appear in the two
        // sliders, the menu track and the Efeito source.
        Add<ControleDeAudio>("Audio");
        PlayerPrefs.SetFloat("VolumeMusica", 0.4f);
        PlayerPrefs.SetFloat("VolumeEfeito", 0.6f);
        Host.Frame();
        Assert.Equal(0.4f, musicSlider.value);
        Assert.Equal(0.6f, effectSlider.value);
        Assert.Equal(0.4f, menu.volume);
        Assert.Equal(0.6f, efeito.volume);

        // Moving the sliders passes the values through som. som sets the mountain track and the
        // effect source and keeps the values for GetSavedVolume and GetEfeitoVolume.
        musicSlider.value = 0.8f;
        effectSlider.value = 0.1f;
        Host.Frame();
        Assert.Equal(0.8f, musicSlider.value);
        Assert.Equal(0.8f, montanha.volume);
        Assert.Equal(0.8f, som.GetSavedVolume());
        Assert.Equal(0.1f, efeito.volume);
        Assert.Equal(0.1f, som.GetEfeitoVolume());

        // However many frames run, each slider calls som once per change.
        Host.Run(1);
        FieldInfo listeners = typeof(UnityEvent<float>).GetField("calls", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Single((IList)listeners.GetValue(musicSlider.onValueChanged));
        Assert.Single((IList)listeners.GetValue(effectSlider.onValueChanged));
    }

    [Fact]
    public void TouchingTheSwitchStopsTheFirstMusicAndPlaysTheSecond()
    {
        var (_, menu, montanha) = Music();
        // The menu track is made the one playing, so the switch has something to stop.
        montanha.Stop();
        menu.Play();
        var troca = Add<trocarAudio>("Troca");
        Host.Frame();
        Enter(troca, Player());
        Assert.False(menu.isPlaying);
        Assert.True(montanha.isPlaying);
    }
}
