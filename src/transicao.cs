using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades and loads fase as soon as the player touches the trigger, with no key press needed.
/// </summary>
public class transicao : MonoBehaviour
{
    [SerializeField]
    Animator animacao; // Referência ao Animator que controla a transição.
    public GameObject painel; // Painel que aparece durante a transição.
    public string fase; // Nome da cena para onde será feita a transição.

    // Coroutine responsável por carregar a cena após um tempo de espera.
    public IEnumerator CarregarCena(string cena)
    {
        // This wait is 1.8 s, while the other transition scripts wait 2 s.
        yield return new WaitForSeconds(1.8f); // Aguarda 1,8 segundos.
        SceneManager.LoadSceneAsync(cena); // Carrega a cena alvo.
    }

    // Detecta colisões com outros objetos.
    void OnTriggerEnter2D(Collider2D other)
    {
        // An active panel means the transition has started, so a second entry starts none.
        if (other.gameObject.tag == "Player" && !painel.activeSelf) // Verifica se o objeto que colidiu é o jogador.
        {
            animacao.SetTrigger("EfeitoFade"); // Aciona o efeito de fade na animação.
            painel.SetActive(true); // Ativa o painel de transição.
            StartCoroutine(CarregarCena(fase)); // Inicia a coroutine para carregar a cena alvo.
        }
    }
}
