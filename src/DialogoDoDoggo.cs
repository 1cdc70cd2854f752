/*
 * Starts a dialogue automatically when the player enters this trigger while PlayerPrefs "Doggo" is
 * 0, and freezes the player until it closes. Space advances lines and plays this object's
 * AudioSource, and Q leaves early. Finishing the last line runs EndDialogue, which sets "Doggo" to
 * 1. Q runs ExitDialogue, which frees the player without writing the key, so the dialogue starts
 * again on the next entry. JaConverseiComDoggo reads the key each frame to swap this component for
 * DoggoAviso.
 */
using System;
using UnityEngine;
using TMPro;

public class DialogoDoDoggo : MonoBehaviour
{
    public GameObject dialoguePanel; 
    public TextMeshProUGUI dialogueText;
    public string[] dialogueLines;    // Falas dos personagens
    private int currentLineIndex = 0; // Indice da linha do dialogo atual
    private bool isDialogueActive = false;
    public movimentoPlayer playerController;
    public Rigidbody2D playerRigidbody;
    private AudioSource audioSource;

    void Start()
    {
        dialoguePanel.SetActive(false);
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Para pular linha de dialogo
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            // The sound still plays when this press closes the dialogue from the last line.
            NextDialogueLine();
            audioSource.Play();
        }
        
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            ExitDialogue();
        }
    }

    /// <summary>
    /// Zeroes velocity, replaces constraints with X and Y freezes and disables movimentoPlayer,
    /// then shows the first line; lines needs at least one entry.
    /// </summary>
    public void StartDialogue(string[] lines, Action[] actions = null)
    {
        dialogueLines = lines; 
        currentLineIndex = 0;
        isDialogueActive = true;
        dialoguePanel.SetActive(true);
        
        playerRigidbody.velocity = Vector2.zero;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
        playerController.enabled = false;
        
        ShowLine();
    }

    void ShowLine()
    {
        dialogueText.text = dialogueLines[currentLineIndex];
    }

    void NextDialogueLine()
    {
        // With 4 lines, indices 0 to 2 advance, and Space at index 3 finishes through EndDialogue.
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
        playerController.enabled = true;
        
        // Setting 1 marks the dialogue as done: the entry check below then fails, and
        // JaConverseiComDoggo switches to DoggoAviso and shows its interaction text.
        PlayerPrefs.SetInt("Doggo",1);
        // Only the second assignment lasts, so rotation stays frozen and position is free.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    
    public void ExitDialogue()
    {
        // Same release as EndDialogue minus the key write, so leaving with Q does not count as
        // finishing.
        isDialogueActive = false;
        dialoguePanel.SetActive(false);
        playerController.enabled = true;
        
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // No key press is needed; the "Doggo" check stops replays only after EndDialogue has
        // written 1.
        if (collision.CompareTag("Player") && PlayerPrefs.GetInt("Doggo") == 0 )
        {
            StartDialogue(dialogueLines);
        }
    }
}
