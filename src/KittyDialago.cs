using TMPro;
using UnityEngine;

/// <summary>
/// First-meeting dialogue for Kitty; finishing every line sets "Kitty" to 1, and JaFalouComKitty
/// then switches to KittyAviso.
/// </summary>
public class KittyDialago : MonoBehaviour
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
            // The click sound plays before advancing, including on the press that closes the
            // dialogue.
            audioSource.Play(); // Reproduz o som
            NextDialogueLine(); // Avança para a próxima linha de diálogo
        }


        // Q exits without the sound and without setting the flag, so this dialogue returns on the
        // next visit.
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            ExitDialogue();
        }
    }

    /// <summary>
    /// The actions parameter is unused. lines must be non-empty, or ShowLine throws at index 0.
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
        // The last Space press routes to EndDialogue, which is the only place the met flag is
        // saved.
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
    /// Runs only after the final line, and is the only method here that marks Kitty as met.
    /// </summary>
    public void EndDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);

        playerController.enabled = true; // Reativa o script do jogador

        // Stored in PlayerPrefs, so it outlives the scene and the session.
        PlayerPrefs.SetInt("Kitty", 1);

        // The second assignment replaces the first; the final state freezes rotation only.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    /// <summary>
    /// Same unfreeze as EndDialogue but leaves "Kitty" unset.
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
