using UnityEngine;

public class abrirPainel : MonoBehaviour
{
    public GameObject tela;
    public movimentoPlayer personagem;
    private bool podeInteragir = false; // vai virar true quando o player entrar no trigger
    public PauseMenu pause;

    public Rigidbody2D playerRigidbody;

    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Abre o painel quando apertar "e" e estiver colidindo com o player
        if (podeInteragir && Input.GetKeyDown(KeyCode.E))
        {
            // Sound plays and pause is disabled on every E press in range, even when Interagir
            // returns early because the panel is already open.
            audioSource.Play();
            Interagir();
            pause.enabled = false;
            
        }
    }

    private void Interagir()
    {
        if (tela.activeSelf) return;
        personagem.enabled = false;
        tela.SetActive(true);
        // Velocity is zeroed first so the player stops at once; FreezeAll then holds position and
        // rotation while the panel is open.
        playerRigidbody.velocity = Vector2.zero;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
    }

    // Detecta quando o player entra no trigger
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = true;
        }
    }

    // Detecta quando o player sai do trigger
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = false;
        }
    }
}
