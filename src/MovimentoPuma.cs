/*
 * Moves an enemy back and forth along platforms in FixedUpdate, driving its Rigidbody2D velocity
 * and its Animator walking flag. A downward ray under it decides whether it walks or stops, a
 * second ray ahead flips it at ledges, and a coroutine started in Start also flips it on a random
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovimentoPuma : MonoBehaviour
{
    public float moveSpeed = 2f;
    public float edgeDetectionDistance = 0.5f;
    public LayerMask platformLayer;
    public Transform player; // Referência ao personagem
    public float minHeightDifference = -10f; // Altura mínima antes de desaparecer
    private bool movingRight = true;
    private Rigidbody2D rb;
    public bool noChao;
    private Animator anim;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        StartCoroutine(ChangeDirectionRoutine());
    }

    void FixedUpdate()
    {
        // With the default -10, the puma is destroyed once it is more than 10 units below the
        // player; the return skips movement for this step.
        if (player != null && transform.position.y < player.position.y + minHeightDifference)
        {
            Destroy(gameObject);
            return;
        }

        if (IsOnPlatform())
        {
            Patrol();
        }
        else
        {
            StopMovement();
        }
    }

    void Patrol()
    {
        // Keeps the current vertical velocity so gravity still applies.
        rb.velocity = new Vector2((movingRight ? 1 : -1) * moveSpeed, rb.velocity.y);

        anim.SetBool("puma_andando", true);
        anim.SetBool("puma_preparando", false);

        if (IsNearEdge())
        {
            movingRight = !movingRight;
            FlipSprite();
        }
    }

    void StopMovement()
    {
        anim.SetBool("puma_andando", false);
        anim.SetBool("puma_preparando", false);
        rb.velocity = new Vector2(0, rb.velocity.y);
    }

    bool IsNearEdge()
    {
        // Probes a point edgeDetectionDistance ahead (0.5 by default) and casts 1 unit down; no
        // hit there means a ledge.
        Vector2 edgeDetectPosition = transform.position + (movingRight ? Vector3.right : Vector3.left) * edgeDetectionDistance;
        RaycastHit2D hit = Physics2D.Raycast(edgeDetectPosition, Vector2.down, 1f, platformLayer);
        return !hit; 
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("grama") || collision.gameObject.CompareTag("pedra") || collision.gameObject.CompareTag("neve"))
        {
            noChao = true;
        }
    }

    bool IsOnPlatform()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 1f, platformLayer);
        // Only grama-tagged colliders count, so standing on any other platformLayer surface stops
        // the puma.
        return hit && hit.collider.CompareTag("grama");
    }

    void FlipSprite()
    {
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    IEnumerator ChangeDirectionRoutine()
    {
        while (true)
        {
            // Each wait is 2 to 4 seconds, and this flip happens whether or not a ledge is near.
            yield return new WaitForSeconds(Random.Range(2f, 4f));
            movingRight = !movingRight;
            FlipSprite();
        }
    }
}
