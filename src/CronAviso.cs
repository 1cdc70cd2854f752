using UnityEngine;
using TMPro;

public class CronAviso : MonoBehaviour
{
    public GameObject dialoguePanel; // Painel de diálogo
    public TextMeshProUGUI dialogueText; // Texto do TextMeshPro
    public string[] dialogueLines; // Falas do diálogo
    private int currentLineIndex = 0;
    private bool isDialogueActive = false;

    private bool playerInRange = false; // Para detectar se o jogador está perto
    public movimentoPlayer playerController; // Referência ao script de movimento do jogador
    public Rigidbody2D playerRigidbody; // Para zerar a velocidade do jogador

    private AudioSource audioSource; // Referência ao AudioSource do objeto

    void Start()
    {
        dialoguePanel.SetActive(false); // Inicialmente, o painel está oculto
        // An AudioSource is expected on this same object, since both Space and Q play it.
        audioSource = GetComponent<AudioSource>(); // Pega o AudioSource do objeto
    }

    void Update()
    {
        // Detecta a tecla E para iniciar o diálogo
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {
            // This passes the Inspector lines and starts again from the first line.
            StartDialogue(dialogueLines);
        }

        // Avança as falas apenas quando pressionar a barra de espaço
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            audioSource.Play(); // Toca o som
            NextDialogueLine(); // Avança para a próxima fala
        }

        // Fecha o diálogo antes do final se o jogador pressionar Q
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            audioSource.Play(); // Toca o som
            EndDialogue(); // Fecha o diálogo
        }
    }

    /// <summary>
    /// The lines array must hold at least one entry, because ShowLine reads index 0 right away.
    /// </summary>
    public void StartDialogue(string[] lines, System.Action[] actions = null)
    {
        dialogueLines = lines;  // Atribui as falas fornecidas
        currentLineIndex = 0;
        isDialogueActive = true;
        dialoguePanel.SetActive(true);  // Ativa o painel de diálogo

        // Zera a movimentação do jogador ao iniciar o diálogo
        playerRigidbody.velocity = Vector2.zero;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;  // Impede qualquer movimento

        // The movement script is disabled along with freezing the body, so it cannot write a new
        // velocity while the panel is open.
        playerController.enabled = false; // Desativa o script de movimento

        ShowLine(); // Mostra a primeira fala do diálogo
    }

    void ShowLine()
    {
        // Mostra a fala atual no TextMeshPro
        dialogueText.text = dialogueLines[currentLineIndex];
    }

    void NextDialogueLine()
    {
        // Avança para a próxima fala do diálogo
        if (currentLineIndex < dialogueLines.Length - 1)
        {
            currentLineIndex++;
            ShowLine(); // Mostra a próxima fala
        }
        else
        {
            EndDialogue(); // Finaliza o diálogo se não houver mais falas
        }
    }

    public void EndDialogue()
    {
        // This is cleared first so that, within the same frame, the later Q check in Update skips
        // a dialogue that Space has just finished.
        isDialogueActive = false;
        dialoguePanel.SetActive(false);  // Oculta o painel de diálogo
        playerController.enabled = true; // Reativa o movimento do jogador

        // Restaura a movimentação do jogador (e mantém a rotação congelada)
        playerRigidbody.constraints = RigidbodyConstraints2D.None; // Libera todos os movimentos

        // Congela a rotação para evitar que o jogador gire descontrolado
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation; // Mantém a rotação congelada
    }

    // Função para detectar se o jogador está perto do CronAviso usando o trigger
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only objects tagged Player change the range flag. Leaving the trigger while a dialogue
        // is open does not close it.
        if (collision.CompareTag("Player"))
        {
            playerInRange = true; // O jogador está perto, pode iniciar o diálogo
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false; // O jogador saiu da área do CronAviso
        }
    }
}
