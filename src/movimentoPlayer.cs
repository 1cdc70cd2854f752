/*
 * Moves the player from horizontal input through the Rigidbody2D, allows one ground jump plus one
 * air jump, and plays sounds from sons: index 0 on jumping, 1 on landing and 2 to 7 for footsteps
 * by surface. Touching objects tagged grama, pedra or neve sets the grounded state and records the
 * surface in estouPisandoChao, which tocaPasso and tocaPasso2 use to pick a clip. ataqueGaviao
 * disables this component while the player is caught, which stops both movement and jumping.
 */
using UnityEngine;

public class movimentoPlayer : MonoBehaviour
{
    bool NoChao = true;
    private Rigidbody2D personagem;
    public float velocidade;
    public float ForcaDoPulo;
    private int puloDuplo;

    //Voltar o player para o estado inicial
    Vector3 olhandoDireita;//olhando para direita

    //Animações
    Animator animator;
    int estouPisandoChao = 0; // 0 grama, 1 pedra, 2 neve;
    // Start is called before the first frame update
    void Start()
    {
        personagem = GetComponent<Rigidbody2D>();

        olhandoDireita = new Vector3(3, 3, 1);//As vezes usar no Start();
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();


        puloDuplo = 0; //Hoouver colisão recebe +1. Hover q. Vlr 1, o gato pode pular novamente.
        animator.SetBool("Direita", true);
    }


    // Update is called once per frame
    void Update()
    {

        Movimento();
        Pulo();

    }

    //Movimentação
    void Movimento()
    {
        float h = Input.GetAxis("Horizontal"); //detecta a direção A ou D
        float v = personagem.velocity.y;

        animator.SetFloat("velocityX", h);
        animator.SetFloat("velocityY", v);

        if (h > 0)
        {
            animator.SetBool("Direita", true);


        }
        else if (h < 0)
        {
            animator.SetBool("Direita", false);


        }


        // Only x is overwritten, so gravity and jumps keep acting on y; with velocidade 5 and full
        // right input, the x speed is 5.
        personagem.velocity = new Vector2(h * velocidade, personagem.velocity.y);
    }


    //Pulos todo script do Jump
    void Pulo()
    {

        if (Input.GetButtonDown("Jump"))//Botão espaço é o jump
        {
            // On the ground a press jumps without counting; in the air puloDuplo 0 allows one more
            // jump, which raises it to 1 and blocks further presses until landing resets it.
            // Walking off a ledge leaves puloDuplo at 0, so one air jump remains.
            if (NoChao || puloDuplo == 0)
            {
                audioSource.clip = sons[0];
                audioSource.Play();
                // Setting y velocity directly, instead of adding force, gives every jump the same
                // height however fast the player is falling.
                personagem.velocity = new Vector2(personagem.velocity.x, ForcaDoPulo);
                if (!NoChao)
                {
                    puloDuplo++;
                }
                NoChao = false; // Assim que pula o NoChao recebe false
            }

        }



    }


    //No chão horizontal ou vertical
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("grama") || collision.gameObject.CompareTag("pedra") || collision.gameObject.CompareTag("neve"))
        {
            NoChao = true;
            puloDuplo = 0;  //Volta o pulo duplo

            // A looping clip is stopped and unlooped first so the landing sound replaces it and
            // does not repeat.
            if (audioSource.loop == true)
            {
                audioSource.loop = false;
                audioSource.Stop();
            }
            audioSource.clip = sons[1];
            audioSource.Play();

            if (collision.gameObject.CompareTag("grama"))
            {
                estouPisandoChao = 0;
            }
            else if (collision.gameObject.CompareTag("pedra"))
            {
                estouPisandoChao = 1;
            }
            else if (collision.gameObject.CompareTag("neve"))
            {
                estouPisandoChao = 2;
            }

        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("grama") || collision.gameObject.CompareTag("pedra") || collision.gameObject.CompareTag("neve"))
        {
            NoChao = false;

        }
    }



    //Sons


    public AudioClip[] sons;
    AudioSource audioSource;

    public void tocaPasso()
    {
        // Steps play only when grounded, moving sideways and the source is idle, so they never cut
        // off a jump or landing clip; sons needs at least eight clips for the stone steps.
        if (NoChao && Mathf.Abs(personagem.velocity.x) > 0 && !audioSource.isPlaying)
        {

            if (estouPisandoChao == 0)
            {
                audioSource.clip = sons[2];
                audioSource.Play();
            }
            else if (estouPisandoChao == 1)
            {
                audioSource.clip = sons[6];
                audioSource.Play();
            }
            else if (estouPisandoChao == 2)
            {
                audioSource.clip = sons[4];
                audioSource.Play();
            }

        }

    }

    public void tocaPasso2()
    {
        if (NoChao && Mathf.Abs(personagem.velocity.x) > 0 && !audioSource.isPlaying)
        {

            // Uses the other clip of each surface pair (grass 3, stone 7, snow 5) compared with
            // tocaPasso (2, 6, 4).
            if (estouPisandoChao == 0)
            {
                audioSource.clip = sons[3];
                audioSource.Play();
            }
            else if (estouPisandoChao == 1)
            {
                audioSource.clip = sons[7];
                audioSource.Play();
            }
            else if (estouPisandoChao == 2)
            {
                audioSource.clip = sons[5];
                audioSource.Play();
            }

        }

    }

}
