using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows dialogueLines when the player presses E inside the trigger. Space advances and Q closes.
/// The player is held still while the panel is open.
/// </summary>
public class CronDialogos : MonoBehaviour
{
    public GameObject dialoguePanel;        // Painel de diálogos
    public TextMeshProUGUI dialogueText;    // Texto de diálogos (usando TextMeshPro)
    public string[] dialogueLines;          // Linhas de diálogo
    private int currentLineIndex = 0;       // Índice da linha atual de diálogo
    private bool isDialogueActive = false;  // Indica se o diálogo está ativo
    public movimentoPlayer playerController; // Referência ao script de controle do player
    public Rigidbody2D playerRigidbody;
    private AudioSource audioSource;    // Referência ao AudioSource do objeto atual.
    private bool playerInRange = false;     // Verifica se o player está na área de trigger

    void Start()
    {
        dialoguePanel.SetActive(false);    // Oculta o painel de diálogo no início
        audioSource = GetComponent<AudioSource>();  // Pegando componente atual
    }

    void Update()
    {
        // Permite interagir com a tecla E se o player estiver na área
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {
            StartDialogue(dialogueLines);   // Inicia os diálogos
        }

        // Avança para a próxima linha ao pressionar Espaço quando o diálogo está ativo
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            // The sound also plays on the press that ends the dialogue.
            audioSource.Play(); //Som de avançar diálogo
            NextDialogueLine();
        }

        // Se o jogador pressionar Q, fecha o diálogo
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            ExitDialogue();
        }
    }

    /// <summary>
    /// lines must hold at least one entry, because ShowLine reads index 0 straight away.
    /// </summary>
    public void StartDialogue(string[] lines, System.Action[] actions = null)
    {
        dialogueLines = lines;
        currentLineIndex = 0;
        isDialogueActive = true;
        dialoguePanel.SetActive(true);

        // Velocity is zeroed and all motion frozen, so the body does not keep sliding while
        // control is off.
        playerRigidbody.velocity = Vector2.zero;    // Paralisa o personagem enquanto o diálogo estiver ativo
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeAll;
        playerController.enabled = false;           // Desativa o controle do player

        ShowLine();
    }

    void ShowLine()
    {
        dialogueText.text = dialogueLines[currentLineIndex];    // Mostra a linha atua
    }

    void NextDialogueLine()
    {
        if (currentLineIndex < dialogueLines.Length - 1)
        {
            currentLineIndex++;
            ShowLine();
        }
        else
        {
            EndDialogue();  // Finaliza o diálogo se for a última linha
        }
    }

    public void EndDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);
        playerController.enabled = true;            // Reativa o controle do player

        // Only reading to the end sets "Cron" to 1. Closing with Q leaves it unchanged.
        PlayerPrefs.SetInt("Cron", 1);

        // The second assignment replaces the first, which leaves only rotation frozen and lifts
        // the FreezeAll set in StartDialogue.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;          //libera o movimento
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation; //mantém apenas a rotação travada
    }

    public void ExitDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);
        playerController.enabled = true;            // Reativa o controle do player

        playerRigidbody.constraints = RigidbodyConstraints2D.None;          //libera o movimento
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation; //mantém apenas a rotação travada
    }

    // Detecta quando o player entra no trigger (área de interação)
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    // Detecta quando o player sai do trigger
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
