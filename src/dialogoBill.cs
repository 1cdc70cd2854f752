/*
 * A first-meeting dialogue that the player opens with E inside this trigger. It freezes the
 * player, advances with Space while playing this object's AudioSource, and leaves with Q.
 * Finishing the last line runs EndDialogue, which sets PlayerPrefs "Bill" to 1 so that JaFaleiBill
 * swaps this component for AvisoBill. Q runs ExitDialogue, which frees the player but leaves the
 * key alone, so the same dialogue is offered again.
 */
using System;
using UnityEngine;
using TMPro;

public class dialogoBill : MonoBehaviour
{
    public GameObject dialoguePanel;
    public TextMeshProUGUI dialogueText;
    public string[] dialogueLines;
    private int currentLineIndex = 0;
    private bool isDialogueActive = false;
    private bool playerInRange = false;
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
        // The !isDialogueActive guard keeps E from restarting an open dialogue at its first line.
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {

            StartDialogue(dialogueLines, null);
        }


        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
          
            // The sound plays before advancing, including on the press that closes the dialogue
            // from the last line.
            audioSource.Play();
            NextDialogueLine();
        }
        
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            ExitDialogue();
        }
        
    }

    /// <summary>
    /// Keeps the array reference, resets to index 0, shows the panel, zeroes velocity, replaces
    /// constraints with X and Y freezes and disables movimentoPlayer; lines needs at least one
    /// entry for ShowLine.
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
        // With 3 lines, Space at index 0 or 1 shows the next line and Space at index 2 ends the
        // dialogue.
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
        // Marks completion; JaFaleiBill reads the key on the next frame and enables AvisoBill
        // instead of this component.
        PlayerPrefs.SetInt("Bill", 1);
        
        // Only the last assignment stays, so rotation is frozen and position is freed.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    
    
    /// <summary>
    /// Same release as EndDialogue minus the key write, so quitting early does not count as
    /// finishing.
    /// </summary>
    public void ExitDialogue()
    {
        isDialogueActive = false;
        dialoguePanel.SetActive(false);
        playerController.enabled = true;
        
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    /// <summary>
    /// Unity delivers trigger messages even to disabled components, so playerInRange is tracked
    /// while JaFaleiBill has this component switched off.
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
