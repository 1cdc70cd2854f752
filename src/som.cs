using UnityEngine;

/// <summary>
/// Audio manager on the object tagged "musica": its own AudioSources are the music, every other
/// AudioSource in the scene is an effect. Both volumes are saved in PlayerPrefs.
/// </summary>
public class som : MonoBehaviour
{
    void Start()
    {
        // Aplica os volumes salvos ao abrir a cena
        SetVolumeMusica(GetSavedVolume());
        SetVolumeEfeito(GetEfeitoVolume());
    }

    public float GetSavedVolume()
    {
        return PlayerPrefs.GetFloat("VolumeMusica", 1f);
    }

    public float GetEfeitoVolume()
    {
        return PlayerPrefs.GetFloat("VolumeEfeito", 1f);
    }

    public void SetVolumeMusica(float volume)
    {
        foreach (AudioSource musica in GetComponents<AudioSource>())
        {
            musica.volume = volume;
        }
        PlayerPrefs.SetFloat("VolumeMusica", volume);
    }

    public void SetVolumeEfeito(float volume)
    {
        foreach (AudioSource efeito in FindObjectsOfType<AudioSource>())
        {
            if (efeito.gameObject != gameObject)
            {
                efeito.volume = volume;
            }
        }
        PlayerPrefs.SetFloat("VolumeEfeito", volume);
    }
}
