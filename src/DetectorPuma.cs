using System.Collections;
using UnityEngine;

/// <summary>
/// Child trigger of the cat: on player contact it stops walking, winds up for jumpDelay seconds,
/// then launches the parent body toward the player.
/// </summary>
public class DetectorPuma : MonoBehaviour
{

    public float jumpForce = 10f; // Força do pulo
    public float detectionRange = 5f; // Alcance de detecção horizontal
    /// <summary>
    /// Negative so the cat is removed once it falls more than 10 units below the player.
    /// </summary>
    public float minHeightDifference = -10f; // Diferença mínima de altura em relação ao jogador
    public float jumpDelay = 1f; // Tempo de preparação antes do pulo

    private Rigidbody2D parentRigidbody;
    private MovimentoPuma movimento;
    public GameObject ataque;
    public Transform player;
    public GameObject puma;
    private AudioSource audioSource;
    public Animator anim;

    void Start()
    {
        // Obtém o Rigidbody2D do objeto pai
        parentRigidbody = transform.parent.GetComponent<Rigidbody2D>();
        movimento = transform.parent.GetComponent<MovimentoPuma>();
        ataque.SetActive(false);
        audioSource = GetComponent<AudioSource>(); // Obtém o componente de áudio
    }

    private void FixedUpdate()
    {
        if (player != null && transform.position.y < player.position.y + minHeightDifference)
        {
            // Destroys the object in puma, not this child alone, so the whole cat goes.
            Destroy(puma);
            return;// Destrói o puma se ele ficar muito abaixo do jogador
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // inicia carregamento do ataque
            anim.SetBool("puma_preparando", true);
            anim.SetBool("puma_andando", false);
            // Walking is disabled before the ground check, so it stays off even when no jump
            // follows.
            movimento.enabled = false;
            // Calcula a direção do pulo
            Vector2 jumpDirection = new Vector2(player.position.x - transform.position.x,
                                                player.position.y - transform.position.y).normalized;

            if (movimento.noChao && Mathf.Abs(player.position.x - transform.position.x) <= detectionRange)
            {
                // Inicia o pulo após um curto delay
                StartCoroutine(JumpWithDelay(jumpDirection));
            }
        }
    }

    private IEnumerator JumpWithDelay(Vector2 direction)
    {
        // Espera pelo delay antes de pular
        yield return new WaitForSeconds(jumpDelay);

        anim.SetBool("puma_preparando", false);
        anim.SetBool("puma_saltando", true);
        audioSource.Play(); // Reproduz o som do salto

        // The attack object is enabled at launch and is never disabled here.
        ataque.SetActive(true);

        // Aplica a força de pulo no Rigidbody do objeto pai
        parentRigidbody.velocity = direction * jumpForce;
    }
}
