using TMPro;
using UnityEngine;

/// <summary>
/// Repeat-visit dialogue for Kitty; it is enabled once "Kitty" is 1 and never writes that flag
/// itself.
/// </summary>
public class KittyAviso : MonoBehaviour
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
    /// E opens the dialogue only while in range and not already talking; Space advances and Q
    /// closes.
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

         // Q plays the click sound and runs the same EndDialogue as reaching the end.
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
        // After the last line, Space closes the dialogue rather than indexing past the array.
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
        // The second assignment wins, leaving rotation frozen and position free.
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
