/*
 * Follows the active object named "Jeff", easing toward a point offsetY above it and 10 units
 * back, then clamping x to the range minX to maxX.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    Transform player;
    public float offsetY = 2f;
    public float minX;
    public float maxX;
    public float timelarp;

    void Update()
    {
        if (player == null)
        {
            GameObject jeff = GameObject.Find("Jeff");
            if (jeff != null && jeff.activeInHierarchy) // Garante que está ativo
            {
                player = jeff.transform;
                Debug.Log("Player 'Jeff' ativado e atribuído.");
            }
        }
    }

    void FixedUpdate()
    {
        if (player != null)
        {
            Vector3 target = player.position + new Vector3(0, offsetY, -10);
            // timelarp is the share of the gap closed each physics step: 0.1 moves the camera 10%
            // closer, 1 snaps it.
            target = Vector3.Lerp(transform.position, target, timelarp);
            transform.position = target;

            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
        }
    }
}
