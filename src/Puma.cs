/*
 * Each physics step the enemy turns to face the player, runs horizontally toward them unless
 * correr has set pararDePerseguir, and destroys itself once it drops far enough below the player.
 */
using UnityEngine;

public class Puma : MonoBehaviour
{
    public Transform player;
    public float moveSpeed = 5f;
    private Rigidbody2D rb;
    private bool isFacingRight = true;
    public float limiteY = -7f;
    public PuloParaPlataforma correr;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        FlipDirectionIfNeeded();
        if (!correr.pararDePerseguir)
        {
            MoveTowardsPlayer();
        }
        // With limiteY at -7 and the player at y 3, the enemy is destroyed at y -4 or lower.
        if (transform.position.y <= player.position.y + limiteY)
        {
            Destroy(gameObject);
        }

    }

    void MoveTowardsPlayer()
    {
        // Equal x positions give -1, so the enemy still moves left.
        float direction = player.position.x - transform.position.x > 0 ? 1 : -1;
        // Keeps the current vertical velocity so gravity still applies.
        rb.velocity = new Vector2(direction * moveSpeed, rb.velocity.y);
    }

    void FlipDirectionIfNeeded()
    {
        if ((player.position.x < transform.position.x && isFacingRight) ||
            (player.position.x > transform.position.x && !isFacingRight))
        {
            isFacingRight = !isFacingRight;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("oi");
        }
    }
}
