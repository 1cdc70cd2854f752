using UnityEngine;

/// <summary>
/// Expects the object tagged "musica" to hold two AudioSources, with index 0 as the current track
/// and index 1 as the next one.
/// </summary>
public class trocarAudio : MonoBehaviour
{
    public GameObject objetoComAudio; // O objeto que contém os AudioSources
    private AudioSource audioParar;   // Referência ao AudioSource que será parado
    private AudioSource audioTocar;   // Referência ao AudioSource que será tocado

    void Start()
    {
        // Encontra o objeto que contém os AudioSources
        objetoComAudio = GameObject.FindGameObjectWithTag("musica");

        if (objetoComAudio != null)
        {
            // Obtém os componentes AudioSource
            AudioSource[] audioSources = objetoComAudio.GetComponents<AudioSource>();

            // GetComponents returns sources in component order, so reordering them on the object
            // swaps which track stops and which plays.
            if (audioSources.Length >= 2)
            {
                audioParar = audioSources[0]; // O primeiro AudioSource será parado
                audioTocar = audioSources[1]; // O segundo AudioSource será tocado
            }
            else
            {
                Debug.LogError("Não há dois AudioSources no objeto especificado.");
            }
        }
        else
        {
            // The lookup uses the tag "musica", not the tag named in this message.
            Debug.LogError("Não foi encontrado um objeto com a tag 'Audio'.");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Para o áudio anterior (se estiver tocando)
            if (audioParar != null && audioParar.isPlaying)
            {
                audioParar.Stop();
            }

            // Toca o segundo áudio (caso ainda não esteja tocando)
            if (audioTocar != null && !audioTocar.isPlaying)
            {
                audioTocar.Play();
                Debug.Log("Iniciando o segundo áudio.");
            }
        }
    }
}
