using UnityEngine;
using UnityEngine.UI;

public class ControleDeAudio : MonoBehaviour
{
    private som audioManager; // Referência ao AudioManager

    [SerializeField] private Slider musicVolumeSlider;
    [SerializeField] private Slider sfxVolumeSlider;

    /// <summary>
    /// This runs every frame, so each frame finds the sliders again, resets their values from the
    /// saved volumes and puts back each slider's one listener.
    /// </summary>
    private void Update()
    {
        // Procurar os objetos na cena
        GameObject canvasPaineis = GameObject.Find("Paineis");
        if (canvasPaineis != null)
        {
            Transform painelSlider = canvasPaineis.transform.Find("Slider");
            if (painelSlider != null)
            {
                // Acessar os sliders dentro de "Slider"
                musicVolumeSlider = painelSlider.transform.Find("MusicSlider")?.GetComponent<Slider>();
                sfxVolumeSlider = painelSlider.transform.Find("EffectSlider")?.GetComponent<Slider>();

                // Encontrar o AudioManager
                audioManager = FindObjectOfType<som>();
                if (audioManager != null)
                {
                    // Atualizar os sliders com os valores salvos
                    if (musicVolumeSlider != null)
                    {
                        // Assigning value fires onValueChanged for listeners already attached,
                        // which pushes the saved volume back into som.
                        musicVolumeSlider.value = audioManager.GetSavedVolume();
                        musicVolumeSlider.onValueChanged.RemoveListener(UpdateMusicVolume);
                        musicVolumeSlider.onValueChanged.AddListener(UpdateMusicVolume);
                    }

                    if (sfxVolumeSlider != null)
                    {
                        sfxVolumeSlider.value = audioManager.GetEfeitoVolume();
                        sfxVolumeSlider.onValueChanged.RemoveListener(UpdateSFXVolume);
                        sfxVolumeSlider.onValueChanged.AddListener(UpdateSFXVolume);
                    }
                }
                else
                {
                    Debug.LogWarning("AudioManager não encontrado!");
                }
            }
            else
            {
                Debug.LogWarning("Painel 'Slider' não encontrado dentro de 'Paineis'!");
            }
        }
        else
        {
            Debug.LogWarning("Canvas 'Paineis' não encontrado na cena!");
        }
    }

    // Método para atualizar o volume da música
    private void UpdateMusicVolume(float volume)
    {
        if (audioManager != null)
        {
            audioManager.SetVolumeMusica(volume);
        }
    }

    // Método para atualizar o volume dos efeitos sonoros
    private void UpdateSFXVolume(float volume)
    {
        if (audioManager != null)
        {
            audioManager.SetVolumeEfeito(volume);
        }
    }

    // Remover listeners ao destruir o objeto
    private void OnDestroy()
    {
        if (musicVolumeSlider != null)
        {
            musicVolumeSlider.onValueChanged.RemoveListener(UpdateMusicVolume);
        }
        if (sfxVolumeSlider != null)
        {
            sfxVolumeSlider.onValueChanged.RemoveListener(UpdateSFXVolume);
        }
    }
}
