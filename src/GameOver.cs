/*
 * Plays the game-over screen's music and handles its exit choices. On start it finds the object
 * tagged "musica", takes its first two AudioSources as the menu and mountain tracks, and fades the
 * mountain track to silence over two seconds. Menu and Montanha stop that fade, switch which track
 * plays, show painel and load the named scene three seconds later. sair quits and sets the "porta"
 * preference that SpawnPoint reads to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameOver : MonoBehaviour
{
    private AudioSource audioMenu;
    private AudioSource audioMontanha;
    private GameObject objetoComSom;
    public GameObject painel;

    private float volumeOriginalMenu;
    private float volumeOriginalMontanha;
    private Coroutine fade;

    void Start()
    {
        objetoComSom = GameObject.FindGameObjectWithTag("musica");
        if (objetoComSom != null)
        {
            // Sources are picked by component order, so index 0 is the menu track and index 1 the
            // mountain track; with only one source, audioMontanha stays null and every later use
            // of it is skipped.
            AudioSource[] sources = objetoComSom.GetComponents<AudioSource>();
            if (sources.Length > 0)
            {
                audioMenu = sources[0];
                volumeOriginalMenu = audioMenu.volume;
            }
            if (sources.Length > 1)
            {
                audioMontanha = sources[1];
                volumeOriginalMontanha = audioMontanha.volume;
            }
        }
        else
        {
            Debug.LogWarning("Nenhum objeto com a tag 'musica' foi encontrado na cena.");
        }

        fade = StartCoroutine(FadeOutMusic()); // Diminui o volume da musica da montanha no coverout
    }


    public void Menu(string cena)
    {
        // A choice ends the fade, so it cannot silence the music after the volume is restored.
        StopCoroutine(fade);
        if (audioMontanha != null)
        {
            audioMontanha.Stop();
        }

        // Inicia música do início para ser um pouco diferente do gameover
        if (audioMenu != null)
        {
            audioMenu.Play();
        }
        if (audioMontanha != null)
        {
            // The volume is set to 1 rather than volumeOriginalMontanha, so it is full after a
            // fade even though the track was just stopped.
            audioMontanha.volume = 1f;
        }
        painel.SetActive(true);
        // painel appears at once, but the scene starts loading only after CarregarCena's wait.
        StartCoroutine(CarregarCena(cena));

    }
    public void Montanha(string cena)
    {
        StopCoroutine(fade);

        if (audioMenu != null)
        {
            audioMenu.Stop();
        }

        if (audioMontanha != null)
        {
            audioMontanha.Play();
            audioMontanha.volume = 1f;
        }

        painel.SetActive(true);
        StartCoroutine(CarregarCena(cena));

    }

    public void sair()
    {
        Application.Quit();
        PlayerPrefs.SetInt("porta", 0);
    }


    public IEnumerator CarregarCena(string cena)
    {

        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the load never starts.
        yield return new WaitForSeconds(3f);
        SceneManager.LoadSceneAsync(cena);
    }

    IEnumerator FadeOutMusic()
    {
        if (audioMontanha == null) yield break;

        float startVolume = audioMontanha.volume;
        float timeElapsed = 0f;

        // With startVolume 0.8, after 1 second t is 0.5 and the volume is 0.4; the last step's t
        // stays below 1, which is why the volume is forced to 0 afterwards.
        while (timeElapsed < 2f)
        {
            audioMontanha.volume = Mathf.Lerp(startVolume, 0f, timeElapsed / 2f);
            timeElapsed += Time.deltaTime;
            yield return null;
        }

        audioMontanha.volume = 0f;
    }
}
