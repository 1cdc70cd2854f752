using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any touch by the Player tag kills at once, with cause code 3.
/// </summary>
public class ataquePuma : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) // Verifica se colidiu com o jogador
        {
            PlayerPrefs.SetInt("GameOver", 3);
            SceneManager.LoadSceneAsync("GameOver"); // Mata o jogador colocando na tela de GameOver
        }
    }


}
