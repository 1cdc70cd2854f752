/*
 * Types a tutorial message into a TextMeshPro label one character at a time while the player is
 * inside this trigger, and erases it one character at a time when the player leaves, but only
 * while the PlayerPrefs key "Doggo" reads 0. Both trigger handlers share one stored coroutine
 * handle, and each stops the running animation before it starts the next.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class AparecerTorturial : MonoBehaviour
{
    public TextMeshProUGUI messageText;  
    public string message;
    /// <summary>
    /// Seconds waited after each character is added or removed; at 0.05 a 40-character message
    /// takes about 2 seconds to type.
    /// </summary>
    public float typingSpeed = 0.05f;

    private Coroutine typingCoroutine;

    private void Start()
    {
        messageText.text = "";
        // The label starts empty and hidden and is only shown when the player enters the trigger.
        messageText.gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && PlayerPrefs.GetInt("Doggo") == 0)
        {
            messageText.gameObject.SetActive(true);
            // Stopping the previous coroutine keeps a half-finished erase from writing into the
            // text while new typing runs.
            if (typingCoroutine != null)
            {
                StopCoroutine(typingCoroutine);
            }
            typingCoroutine = StartCoroutine(ShowMessage());
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && PlayerPrefs.GetInt("Doggo") == 0)
        {
            if (typingCoroutine != null)
            {
                StopCoroutine(typingCoroutine);
            }

            typingCoroutine = StartCoroutine(HideMessage());
        }
    }

    IEnumerator ShowMessage()
    {
        messageText.text = "";
        foreach (char letter in message)
        {
            messageText.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }
        
    }

    IEnumerator HideMessage()
    {
        // Counts down from the length currently shown, so leaving during typing erases only what
        // was visible; 3 visible characters give prefixes of message of length 2, 1 and 0.
        for (int i = messageText.text.Length; i > 0; i--)
        {
            messageText.text = message.Substring(0, i - 1);
            yield return new WaitForSeconds(typingSpeed);
        }
        // The label is hidden only after the text reaches empty, so an erase interrupted by
        // re-entry leaves it active.
        messageText.gameObject.SetActive(false);
    }
}
