using UnityEngine;

public class ButtonSom: MonoBehaviour
{
    /// <summary>
    /// Starts true so the first toggle mutes; this assumes the game begins with
    /// AudioListener.volume at 1.
    /// </summary>
    private bool audioOn = true; // Estado inicial do áudio

    // Método para ligar/desligar o áudio do jogo
    public void VolumeGame()
    {
        audioOn = !audioOn; // Alterna o estado do áudio

        if (audioOn)
        {
            // AudioListener.volume is global, so this overrides every source in the scene at once.
            AudioListener.volume = 1; // Ativa o áudio
        }
        else
        {
            AudioListener.volume = 0; // Desativa o áudio
        }
    }
}
