/*
 * A repeat dialogue that the player opens with E inside this trigger. It holds the player still
 * until Space runs past the last line or Q is pressed. It writes no PlayerPrefs keys and plays no
 * sound, and JaConverseiComDoggo enables it only while "Doggo" is 1.
 */
using System;
using UnityEngine;
using TMPro;

public class DoggoAviso : MonoBehaviour
{
    public GameObject dialoguePanel;
    public TextMeshProUGUI dialogueText;
    public string[] dialogueLines;
    private int currentLineIndex = 0;
    private bool isDialogueActive = false;
    /// <summary>
    /// Set and cleared by the trigger callbacks and read in Update to allow E.
    /// </summary>
    private bool playerInRange = false;
    public movimentoPlayer playerController;
    public Rigidbody2D playerRigidbody;
    
    

    void Start()
    {
        dialoguePanel.SetActive(false);
    }

    void Update()
    {
        // Requiring !isDialogueActive stops E from resetting an open dialogue to its first line.
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {
            StartDialogue(dialogueLines, null);
        }


        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            NextDialogueLine();
        }
        
        // Both Q and finishing go through EndDialogue, so the two ways out behave the same.
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            EndDialogue();
        }
        
    }

    /// <summary>
    /// Keeps the array reference, resets the index, shows the panel and freezes the player before
    /// showing the first line; lines needs at least one entry.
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
        // With 2 lines, the first Space shows index 1 and the second Space ends the dialogue.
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
        
        // The second assignment overrides the first, so X and Y unfreeze and rotation stays
        // frozen.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

    
    /// <summary>
    /// Unity still sends trigger messages to disabled components, so playerInRange stays current
    /// while JaConverseiComDoggo has this component switched off.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInRange = false;
        }
    }
}
