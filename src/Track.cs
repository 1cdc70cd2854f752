/*
 * Each time the player enters, this object moves 48 units up and its X and Z are reset to 0.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Track : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
     if (other.CompareTag("Player"))
     {
       transform.position = new Vector3(0,transform.position.y + 48,0);
     }
     
        
    }
}
