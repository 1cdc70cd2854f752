using TMPro;
using UnityEngine;

/// <summary>
/// First-meeting dialogue; reading it to the end marks the NPC as met in PlayerPrefs, which makes
/// JaFalouComBam swap to BamAviso.
/// </summary>
public class BamDialogo : MonoBehaviour
{
    public GameObject dialoguePanel;  // Painel de diálogo a ser ativado e desativado
    public TextMeshProUGUI dialogueText; // Texto do diálogo
    public string[] dialogueLines;   // Linhas do diálogo
    private int currentLineIndex;   // Índice da linha atual
    private bool isDialogueActive;    // Indica se o diálogo está ativo
    public movimentoPlayer playerController; // Script de movimento do jogador
    public Rigidbody2D playerRigidbody;     // Referência ao Rigidbody2D do jogador
    private bool playerInRange;      // Indica se o jogador está no alcance do diálogo

    private AudioSource audioSource; // Componente de áudio

    void Start()
    {
        // Desativa o painel de diálogo no início
        dialoguePanel.SetActive(false);

        audioSource = GetComponent<AudioSource>(); // Obtém o componente de áudio
    }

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
            // The sound plays before advancing, so it is also heard on the press that ends the
            // dialogue.
            audioSource.Play(); // Reproduz o som
            NextDialogueLine(); // Avança para a próxima linha de diálogo
        }


        // Q leaves without the click sound and without saving, so the first dialogue is offered
        // again next time.
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            ExitDialogue();
        }
    }

    /// <summary>
    /// The actions parameter is never read. lines needs at least one entry, or ShowLine throws at
    /// index 0.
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
        // On the last line this ends the dialogue, which is the only path that stores the met
        // flag.
        if (currentLineIndex < dialogueLines.Length - 1)
        {
            currentLineIndex++;
            ShowLine();
        }
        else
        {
            // Termina o diálogo se não houver mais linhas
            EndDialogue();
        }
    }

    /// <summary>
    /// Reached only by reading past the last line; this is what records that the conversation
    /// happened.
    /// </summary>
    public void EndDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);

        playerController.enabled = true; // Reativa o script do jogador

        // PlayerPrefs keeps this value across sessions unless it is deleted, so the NPC stays met
        // after a restart.
        PlayerPrefs.SetInt("Bam", 1);

        // Only the second assignment has effect: the player keeps rotation frozen and is free to
        // move.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    /// <summary>
    /// Same unfreeze as EndDialogue but leaves the "Bam" flag unset.
    /// </summary>
    public void ExitDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);

        playerController.enabled = true; // Reativa o script do jogador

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
