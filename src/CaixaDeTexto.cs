using System.Collections;
using TMPro;
using UnityEngine;

public class CaixaDeTexto : MonoBehaviour
{
    public TextMeshProUGUI messageText; // Texto que será exibido
    public float typingSpeed = 0.05f; // Velocidade da digitação
    public string message; // Mensagem personalizada para cada caixa

    private Coroutine typingCoroutine; // Referência para a coroutine

    void Start()
    {
        messageText.text = ""; // Garante que o texto inicie vazio
        messageText.gameObject.SetActive(false); // Esconde o texto inicialmente
    }

    // Detecta quando o jogador entra no gatilho
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) // Certifique-se de que o jogador tenha a tag "Player"
        {
            messageText.gameObject.SetActive(true); // Ativa o texto

            // Stopping the running coroutine first keeps typing and erasing from writing to the
            // same text together.
            if (typingCoroutine != null)
            {
                StopCoroutine(typingCoroutine); // Para a coroutine atual se já estiver rodando
            }

            typingCoroutine = StartCoroutine(ShowMessage()); // Inicia o efeito de digitação
        }
    }

    // Detecta quando o jogador sai do gatilho
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (typingCoroutine != null)
            {
                StopCoroutine(typingCoroutine); // Para a coroutine atual se estiver rodando
            }

            typingCoroutine = StartCoroutine(HideMessage()); // Esconde a mensagem com efeito
        }
    }

    // Coroutine para mostrar a mensagem com efeito de digitação
    IEnumerator ShowMessage()
    {
        messageText.text = ""; // Garante que começa vazio

        foreach (char letter in message)
        {
            messageText.text += letter; // Adiciona letra por letra
            // Total typing time is length times typingSpeed, so 20 letters at 0.05 s take 1
            // second.
            yield return new WaitForSeconds(typingSpeed); // Aguarda antes de adicionar a próxima
        }
    }

    // Coroutine para esconder a mensagem com efeito de apagamento
    IEnumerator HideMessage()
    {
        // A 3-letter message "abc" shows "ab", "a", then "", each after a typingSpeed wait. The
        // text is hidden only once it is empty.
        for (int i = messageText.text.Length; i > 0; i--)
        {
            messageText.text = message.Substring(0, i - 1); // Remove uma letra por vez
            yield return new WaitForSeconds(typingSpeed); // Espera antes de remover a próxima
        }

        messageText.gameObject.SetActive(false); // Esconde o texto completamente
    }
}
