using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene named in fase after a fade, when the player presses E inside the trigger.
/// </summary>
public class LoadInteractive : MonoBehaviour
{
    [SerializeField]
    Animator animacao; // Referência ao Animator que controla as animações de transição.
    public GameObject painel; // Painel que aparece durante a transição de cena.
    public string fase; // Nome da cena para a qual será feita a transição.

    private AudioSource audioSource; // Referência ao AudioSource usado para tocar o som de interação.
    private bool podeInteragir = false; // Flag para verificar se o jogador pode interagir.

    // Inicializa o AudioSource no início do jogo.
    void Start()
    {
        // An AudioSource is required on the same object, because Update calls Play on it.
        audioSource = GetComponent<AudioSource>(); // Obtém o AudioSource do objeto atual.
    }

    // Atualiza a cada quadro o comportamento do jogo.
    void Update()
    {
        // Verifica se o jogador pressionou a tecla "E" enquanto pode interagir
        if (podeInteragir && Input.GetKeyDown(KeyCode.E))
        {
            Interagir(); // Chama o método para realizar a interação.
            // The sound plays on every E press in range, even when Interagir returns early.
            audioSource.Play(); // Toca o som de interação.
        }
    }

    // Método que realiza a interação, ativa a transição de cena e o painel.
    void Interagir()
    {
        // Caso o painel já esteja ativo ele para a execução do método
        if (painel.activeSelf)
        {
            // An active panel means a transition has already started. Returning here stops a
            // second fade and a second load coroutine.
            return;
        }
        animacao.SetTrigger("EfeitoFade"); // Dispara o efeito de fade na animação.
        painel.SetActive(true); // Ativa o painel de transição.
        StartCoroutine(CarregarCena(fase)); // Inicia a coroutine para carregar a cena alvo.
    }

    // Detecta quando o jogador entra no trigger (área de interação).
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = true;
        }
    }

    // Detecta quando o jogador sai do trigger.
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = false;
        }
    }

    public IEnumerator CarregarCena(string cena)
    {
        // The 2-second wait lets the EfeitoFade animation play before the scene changes.
        yield return new WaitForSeconds(2f);// Aguarda a animação terminar.
        SceneManager.LoadSceneAsync(cena); // Carrega a cena alvo.
    }
}
