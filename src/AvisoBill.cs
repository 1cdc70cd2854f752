/*
 * Runs a line-by-line dialogue when the player is inside this trigger and presses E, freezing the
 * player's rigidbody and disabling its movement script until the dialogue closes. Space advances a
 * line and Q closes at once, and each press plays this object's AudioSource. Both running past the
 * last line and pressing Q go through EndDialogue, which restores movement and writes 0 to five
 * PlayerPrefs keys, "Doggo" and "Bill" among them.
 */
using System;
using UnityEngine;
using TMPro;

public class AvisoBill : MonoBehaviour
{
    public GameObject dialoguePanel;
    public TextMeshProUGUI dialogueText;
    public string[] dialogueLines;
    private int currentLineIndex = 0;
    private bool isDialogueActive = false;
    private bool playerInRange;
    public movimentoPlayer playerController;
    public Rigidbody2D playerRigidbody;
    /// <summary>
    /// Fetched in Start from this same GameObject, and played on every Space or Q press during
    /// dialogue.
    /// </summary>
    private AudioSource audioSource;
    
    

    void Start()
    {
        dialoguePanel.SetActive(false);
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The !isDialogueActive check keeps E from restarting an open dialogue at its first line.
        if (playerInRange && !isDialogueActive && Input.GetKeyDown(KeyCode.E))
        {
            StartDialogue(dialogueLines, null);
        }


        if (isDialogueActive && Input.GetKeyDown(KeyCode.Space))
        {
            audioSource.Play();
            NextDialogueLine();
        }
        
        if (isDialogueActive && Input.GetKeyDown(KeyCode.Q))
        {
            audioSource.Play();
            EndDialogue();
        }
        
    }

    /// <summary>
    /// Keeps the given array reference, resets to the first line, shows the panel and pins the
    /// player; lines needs at least one entry for ShowLine to index.
    /// </summary>
    public void StartDialogue(string[] lines, Action[] actions = null)
    {
        dialogueLines = lines; 
        currentLineIndex = 0;
        isDialogueActive = true;
        dialoguePanel.SetActive(true);
        
        
        // Zeroes velocity and replaces all constraints with X and Y freezes, which also drops any
        // rotation freeze, so the player stays put while reading.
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
        // Advances while a later line exists; at the last index, for example 2 in a 3-line array,
        // the next Space ends the dialogue instead.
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
        
        // The second assignment replaces the first, leaving only rotation frozen so the player can
        // move again.
        playerRigidbody.constraints = RigidbodyConstraints2D.None;
        playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        
        // JaConverseiComDoggo and JaFaleiBill read "Doggo" and "Bill" every frame, so these zeros
        // switch those objects back to their first-meeting dialogues.
        PlayerPrefs.SetInt("Doggo", 0);
        PlayerPrefs.SetInt("Bam", 0);
        PlayerPrefs.SetInt("Cron", 0);
        PlayerPrefs.SetInt("Kitty", 0);
        PlayerPrefs.SetInt("Bill", 0);
    }

    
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
