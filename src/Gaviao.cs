using UnityEngine;

/// <summary>
/// Flying hawk that crosses the screen horizontally and removes itself once far below the player.
/// </summary>
public class Gaviao : MonoBehaviour

{


    public Transform player;

    public bool isFacingRight = true;

    public float velocidade = 10f;
    public float limiteDireita = 12f; // Limite à direita
    public float limiteEsquerda = -12f; // Limite à esquerda
    public float limiteY = -7f; // Quando o player chegar nesse Y o gaviao vai ser destruido
    public float movimentoDirecao;


    void Start()
    {
        VerificarDirecao(); // Verifica a direção inicial
    }

    void FixedUpdate()
    {

        Mover();





        FlipDirectionIfNeeded();


        // Destroi o gaviao se chegar a uma certo limite em Y
        if (transform.position.y <= player.position.y + limiteY)
        {
            Destroy(gameObject);

        }

    }

    //Decide se o gavião vai nascer a esquerda ou direita 
    public void VerificarDirecao()
    {


        // Start direction heads toward the player: spawned on the left it flies right.
        if (transform.position.x < player.position.x)
        {

            movimentoDirecao = 1f; // Move para a direita
        }
        else
        {

            movimentoDirecao = -1f; // Move para a esquerda
        }
    }

    //Virar o gavião para a direção correta
    public void FlipDirectionIfNeeded()
    {
        // Verifica se o objeto está se movendo para a direita e não está virado para a esquerda,
        // ou movendo para a esquerda e está virado para a direita.
        if ((movimentoDirecao > 0 && !isFacingRight) || (movimentoDirecao < 0 && isFacingRight))
        {
            // Inverte o estado de direção
            isFacingRight = !isFacingRight;

            // Inverte a escala do objeto sem alterar Y e Z
            Vector3 escala = transform.localScale;
            escala.x *= -1; // Inverte apenas o X
            transform.localScale = escala;
        }
    }

    void Mover()
    {
        // Past a limit the direction flips every step until the hawk is back inside; a speed high
        // enough to overshoot far can make it jitter at the edge.
        if (transform.position.x >= limiteDireita || transform.position.x <= limiteEsquerda)
        {
            movimentoDirecao *= -1;  // Inverte a direção
        }
        // Movimento contínuo no eixo X
        transform.position += new Vector3(movimentoDirecao * velocidade * Time.deltaTime, 0, 0);




    }


    //Colisão parede direita e esquerda
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Verifica se colidiu com o objeto de tag "parede"
        if (collision.gameObject.CompareTag("parede"))
        {
            // Touching a wall removes the hawk instead of bouncing.
            Destroy(gameObject); // Destroi o próprio objeto
        }


    }

}
