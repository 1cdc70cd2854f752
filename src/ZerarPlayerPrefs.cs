/*
 * Pressing E while the player is inside this trigger writes 0 to the keys "Doggo", "Bam", "Cron",
 * "Kitty" and "Bill". On the next frame JaConverseiComDoggo and JaFaleiBill read those zeros and
 * switch back to their first-meeting dialogues.
 */
using UnityEngine;

public class ZerarPlayerPrefs : MonoBehaviour
{
    private bool playerInRange;
    
    private void Update()
    {
        if (playerInRange && Input.GetKeyDown(KeyCode.E))
        {
            PlayerPrefs.SetInt("Doggo", 0);
            PlayerPrefs.SetInt("Bam", 0);
            PlayerPrefs.SetInt("Cron", 0);
            PlayerPrefs.SetInt("Kitty", 0);
            PlayerPrefs.SetInt("Bill", 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
