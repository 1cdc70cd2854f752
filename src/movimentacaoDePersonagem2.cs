using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Movimentação do player
public class movimentacaoDePersonagem2 : MonoBehaviour
{
    /// <summary>
    /// Movement variant with double jump counted by puloDuplo: 0 ready, 1 one jump used, 2 both
    /// used.
    /// </summary>
    bool NoChao = true;
    private Rigidbody2D personagem;
    public float velocidade;
    public float ForcaDoPulo;

    //Voltar o player para o estado inicial
    Vector3 olhandoDireita;//olhando para direita
    Vector3 olhandoEsquerda;

    //Animações
    public Animator animator;
    public ataqueGaviao toPreso;
    public bool libertar;

    //Pulos
    private int puloDuplo; //Hoouver colisão recebe +1. Hover q. Vlr 1, o gato pode pular novamente.

    void Start()
    {
        personagem = GetComponent<Rigidbody2D>();

        // Both facing vectors are the same; facing is handled by the Direita animator flag.
        olhandoDireita = new Vector3(3, 3, 1);
        olhandoEsquerda = new Vector3(3, 3, 1);


        animator = GetComponent<Animator>();
        animator.SetBool("Direita", true);

        puloDuplo = 0;



    }


    void FixedUpdate()
    {

        Movimento();

    }

    /// <summary>
    /// Jump input is read in Update because GetButtonDown is only true for the frame of the press.
    /// </summary>
    void Update()
    {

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


        // Keeps vertical velocity so gravity and jumps are untouched by walking.
        personagem.velocity = new Vector2(h * velocidade, personagem.velocity.y);
    }

    //Pulos 
    void Pulo()
    {


        // Primeiro pulo (do chão)
        if (Input.GetButtonDown("Jump") && NoChao == true && puloDuplo == 0)
        {
            puloDuplo++;
            personagem.AddForce(new Vector2(0, ForcaDoPulo), ForceMode2D.Impulse);
            NoChao = false;
        }
        // Segundo pulo (duplo)
        else if (Input.GetButtonDown("Jump") && puloDuplo == 1)
        {
            personagem.AddForce(new Vector2(0, ForcaDoPulo), ForceMode2D.Impulse);
            puloDuplo++; // Termina o ciclo de pulos
            NoChao = false;
        }



    }

    public IEnumerator resetar()
    {
        // Counter resets 0.2 seconds after landing, so a jump right on landing can still use the
        // old count.
        if (NoChao == false)
        {
            yield return new WaitForSeconds(0.2f);
            puloDuplo = 0;

        }
    }

    //Ao colidir com o chão os pulos são resetados e pode ser usado novamente
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == ("chao") || collision.gameObject.tag == ("plataforma"))
        {

            StartCoroutine(resetar());

            NoChao = true;

        }


    }




    //FASE DA TORRE - Após o jogador passa por uma porta ao lado das caixas que faz o Gaviao acabar caindo

    //Gerar as caixas embaixo da plataforma quando pular
    void OnTriggerEnter2D(Collider2D other)
    {
        // The detectar preference is 1 only while the player is inside a liberar trigger.
        if (other.gameObject.tag == "liberar")
        {
            PlayerPrefs.SetInt("detectar", 1);
            Debug.Log(PlayerPrefs.GetInt("detectar"));
        }
    }

    //Não gerar as caixas 
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "liberar")
        {
            PlayerPrefs.SetInt("detectar", 0);
            Debug.Log(PlayerPrefs.GetInt("detectar"));

        }
    }
}
