using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Falling rock: plays sound while on screen, kills the player on contact, and is removed once far
/// below the player.
/// </summary>
public class pedraDestroy : MonoBehaviour
{
    public float tempoReaparecimento = 3f;
    public Transform player; // Referência ao player
    public float limiteDestruicao = -10f; // Distância para destruir as pedras quando saírem da tela
    public AudioSource audioSource; // AudioSource da pedra


    void Update()
    {
        // Se o objeto estiver abaixo do limite de destruição, destruí-lo
        if (transform.position.y < player.position.y + limiteDestruicao)
        {
            StopAudio();
            Destroy(gameObject);
        }
    }

    private void OnBecameVisible()
    {
        PlayAudio(); // Toca o som quando o objeto entra na tela
    }

    private void OnBecameInvisible()
    {
        StopAudio(); // Para o som quando o objeto sair da tela
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("neve"))
        {
            Debug.Log("Colidiu com objeto neve!");
            // Hides the snow object that was hit and brings it back after tempoReaparecimento; the
            // coroutine runs on the player, so it outlives this rock.
            player.GetComponent<MonoBehaviour>().StartCoroutine(ReaparecerObjeto(collision.gameObject));
        }

        if (collision.gameObject.CompareTag("Player"))   //Vai para o gameover
        {
            // Cause code 1 for the game-over screen.
            PlayerPrefs.SetInt("GameOver", 1);
            SceneManager.LoadSceneAsync("GameOver");
        }

    }

    private IEnumerator ReaparecerObjeto(GameObject objeto)
    {
        // Desativa o objeto
        objeto.SetActive(false);
        StopAudio();

        // Espera o tempo definido no Insperctor
        yield return new WaitForSeconds(tempoReaparecimento);

        // Reativa o objeto
        objeto.SetActive(true);


    }

    private void PlayAudio()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    private void StopAudio()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }

}
