/*
 * Loads the GameOver scene when this body collides with an object tagged "limite" while the
 * referenced ataqueGaviao reports preso.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MorteGaviao : MonoBehaviour
{
    public ataqueGaviao preso;

   private void OnCollisionEnter2D(Collision2D collision)
   {
      if (collision.gameObject.CompareTag("limite") && preso.preso)
      {
         SceneManager.LoadSceneAsync("GameOver");
      }
     }
}
