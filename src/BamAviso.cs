using TMPro;
using UnityEngine;

/// <summary>
/// Repeat-visit dialogue; JaFalouComBam enables it only after BamDialogo has stored the "Bam" flag,
/// and it never writes that flag.
/// </summary>
public class BamAviso : MonoBehaviour
{
    public GameObject dialoguePanel;
    public TextMeshProUGUI dialogueText;
    public string[] dialogueLines;
    private int currentLineIndex;
    private bool isDialogueActive;
    private bool playerInRange;
    
    public movimentoPlayer playerController; // Script de movimento do jogador
    public Rigidbody2D playerRigidbody;     // Referência ao Rigidbody2D do jogador
    private AudioSource audioSource; // Componente de áudio

    void Start()
    {
        dialoguePanel.SetActive(false);
        audioSource = GetComponent<AudioSource>(); // Obtém o componente de áudio
    }

    /// <summary>
    /// Start key E is ignored while a dialogue is active, so one press cannot restart the lines
    /// midway.
    /// </summary>
    void Update()
    {
        // Detecta interação com a tecla 'E'
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {
            StartDialogue(dialogueLines);
        }

        // Avança para a próxima linha do diálogo com a tecla 'Espaço'
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            audioSource.Play(); // Reproduz o som
            NextDialogueLine();
        }        

         // Leaving with Q also runs EndDialogue, unlike BamDialogo where Q skips saving progress.
         if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
         {
            audioSource.Play(); // Reproduz o som   
            EndDialogue();
         }
    }

    /// <summary>
    /// The actions parameter is never read. lines must hold at least one entry, or ShowLine throws
    /// at index 0.
    /// </summary>
    public void StartDialogue(string[] lines, System.Action[] actions = null)
    {
        dialogueLines = lines;
        currentLineIndex = 0;
        isDialogueActive = true;
        dialoguePanel.SetActive(true);

        // Congela o jogador
        playerRigidbody.velocity = Vector2.zero;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        // The movement script is disabled too, so input cannot push the body while it is frozen.
        playerController.enabled = false;

        ShowLine();
    }

   void ShowLine()
    {
        // Exibe a linha atual no diálogo
        dialogueText.text = dialogueLines[currentLineIndex];
    }

    void NextDialogueLine()
    {
        // Space on the last line closes the dialogue instead of moving past the end of the array.
        if (currentLineIndex < dialogueLines.Length - 1)
        {
            currentLineIndex++;
            ShowLine();
        }
        else
        {
            EndDialogue();
        }
    }

    public void EndDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);

        // Descongela o jogador
        playerController.enabled = true; 
        // The second assignment replaces the first; the player ends with only rotation frozen,
        // whatever constraints it had before.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
