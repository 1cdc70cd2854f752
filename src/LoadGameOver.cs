/*
 * A collider tagged Player entering this trigger stores 2 under GameOver and starts loading the
 * GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameOver : MonoBehaviour
{
     private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerPrefs.SetInt("GameOver", 2);
            SceneManager.LoadSceneAsync("GameOver");
        }
    }
}
