/*
 * A kill zone that trails below the player: whenever the player climbs more than distanceY above
 * it, it rises to exactly that gap, and it never moves down. Touching the player stores 4 under
 * "GameOver" and loads the GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Morte : MonoBehaviour
{
   public Transform player;
   public float distanceY = 10f;

   private void Update()
   {
      if (player.position.y - transform.position.y > distanceY)
      {
         transform.position = new Vector3(transform.position.x, player.position.y - distanceY, transform.position.z);
      }
   }

   private void OnTriggerEnter2D(Collider2D collision)
   {
      if (collision.gameObject.CompareTag("Player"))
      {
         PlayerPrefs.SetInt("GameOver", 4);
         SceneManager.LoadSceneAsync("GameOver");
      }

   }
}
