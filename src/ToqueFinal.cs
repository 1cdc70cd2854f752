/*
 * When an object tagged Player enters the trigger, sets the montanha animator's "sim" bool, then a
 * coroutine sets the tela animator's "nao" bool 4.5 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToqueFinal : MonoBehaviour
{
    public Animator tela;

    public Animator montanha;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Verifica se quem entrou é o player
        if (other.gameObject.tag == "Player")
        {
            montanha.SetBool("sim", true);
            StartCoroutine(CarregarCena());
        }
    }

    public IEnumerator CarregarCena()
    {
        // Espera 4.5 segundos
        yield return new WaitForSeconds(4.5f);

        tela.SetBool("nao", true);
    }
}
