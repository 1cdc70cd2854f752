using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Hawk grab: pulls the player to the hawk, disables movement, and loads the GameOver scene unless
/// the player escapes with space in time.
/// </summary>
public class ataqueGaviao : MonoBehaviour
{
    public movimentoPlayer movimentoPlayer;
    public bool preso;
    public float distanciaMinima = 0.5f;
    public float velocidadeAgarro = 3f;
    public Transform Gaviao;
    public Transform player;
    private bool gameOverAtivado = false;
    public float tempoDeFuga = 3f;
    public float tempoParaGameOver = 3f;
    private bool podeSerCapturado = true;
    private float tempoFugaLiberado = 0.8f;
    private Coroutine corrotinaGameOver;
    public Animator animator;
    public Animator jeff;
    private Vector3 playerLastPosition;
    /// <summary>
    /// Space is ignored for tempoFugaLiberado seconds after each grab so an escape cannot happen on
    /// the same press.
    /// </summary>
    private bool podeFugir = false;
    private AudioSource audioSource; // Fonte de áudio do Gaviao


    void Start()
    {
        if (player != null)
        {
            playerLastPosition = player.position;
        }

        audioSource = GetComponent<AudioSource>(); // Pega o AudioSource do objeto
    }

    void Update()
    {
        if (player != null)
        {
            DetectarDirecao();
        }

        //Teclas do personagem quando estiver preso
        if (Input.GetKeyDown(KeyCode.Space) && preso && podeFugir == true)
        {
            audioSource.Play(); // Toca o som do Gaviao
            // Clearing preso first stops FixedUpdate from dragging the player again on the next
            // physics step.
            SoltarJogador();
        }
    }


    void FixedUpdate()
    {
        if (preso)
        {
            Agarrado();
        }
    }

    //Gaviao - Gato preso
    void DetectarDirecao()
    {
        // Verifica a direção do movimento do jogador
        if (player.position.x > playerLastPosition.x)
        {
            jeff.SetBool("Direita", true);

        }
        else if (player.position.x < playerLastPosition.x)
        {
            jeff.SetBool("Direita", false);

        }

        playerLastPosition = player.position; // Atualiza a última posição

    }

    //Quando pressiona espaço
    void SoltarJogador()
    {

        preso = false;
        animator.SetBool("agarrou_jeff", false);
        animator.SetBool("gaviao_ataque", true); //troca a animação para o gavião voando
        jeff.SetBool("pego", false);
        movimentoPlayer.enabled = true;

        //Quando para de usar espaço rapidamente ele volta a responder e continua funcionando a colisão com o gameover
        if (corrotinaGameOver != null)
        {
            StopCoroutine(corrotinaGameOver);
            corrotinaGameOver = null;
        }


        // After an escape the hawk cannot grab again for tempoDeFuga seconds.
        StartCoroutine(TempoDeFuga());




    }
    void Agarrado()
    {

        // Se o jogador foi agarrado, faz o movimento para o ataqaueGaviao
        if (player != null)
        {
            // Runs in FixedUpdate but uses Time.deltaTime, which there returns the fixed step, so
            // the pull speed is velocidadeAgarro units per second.
            player.position = Vector3.MoveTowards(player.position, Gaviao.position, velocidadeAgarro * Time.deltaTime);

            // Verifica se o jogador chegou perto o suficiente da ataqueGaviao
            if (Vector3.Distance(player.position, Gaviao.position) <= distanciaMinima)
            {
                animator.SetBool("agarrou_jeff", true);
                animator.SetBool("gaviao_ataque", false);

                jeff.SetBool("pego", true);
            }

        }


    }

    // Contato com jogador
    void OnTriggerEnter2D(Collider2D other)
    {

        // podeSerCapturado is false during the post-escape window, so touches then are ignored.
        if (other.gameObject.tag == "Player" && podeSerCapturado == true)
        {


            player = other.transform;
            preso = true;

            movimentoPlayer.enabled = false;

            // Inicia a corrotina de Game Over, evitando múltiplas corrotinas simultâneas
            if (corrotinaGameOver == null)
            {
                corrotinaGameOver = StartCoroutine(VerificarGameOver());
            }

            StartCoroutine(TempoAntesDeFuga());
        }

    }
    //contato com o chão 
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && preso == true)
        {
            // Snaps the player back onto the hawk when the trigger is left while still held, so
            // the grab keeps its hold.
            player.position = Gaviao.position; // Manter seguindo com a queda no chão


            return;

        }

    }


    //Tempo em que o jogador fica preso -- fica mais fácil escapar (antes de iniciar o tempo de game over)
    private IEnumerator TempoDeFuga()
    {
        podeSerCapturado = false; //diz que pode escapar do gaviao

        yield return new WaitForSeconds(tempoDeFuga);
        podeSerCapturado = true;




    }

    //Ele pode fugir antes do tempo
    private IEnumerator TempoAntesDeFuga()
    {
        podeFugir = false;
        yield return new WaitForSeconds(tempoFugaLiberado);
        podeFugir = true;
    }



    //Tempo em que o jogador fica preso e depois dá gameover
    private IEnumerator VerificarGameOver()
    {
        gameOverAtivado = false;

        // Espera o tempo definido antes de verificar o Game Over
        yield return new WaitForSeconds(tempoParaGameOver);

        // Se o jogador ainda estiver preso após o tempo de espera, ativar o Game Over
        if (preso && !gameOverAtivado)
        {
            GameOver();
        }


    }

    void GameOver()
    {
        // Value 2 marks the hawk as the cause; 1 is the rock and 3 the puma.
        PlayerPrefs.SetInt("GameOver", 2);

        gameOverAtivado = true;
        SceneManager.LoadSceneAsync("GameOver"); // Troca para a tela de Game Over

    }

}
