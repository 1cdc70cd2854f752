/*
 * Every Space press hides the screen and gives control back: it enables movement and pause, then
 * leaves the rigidbody with only rotation frozen.
 */
using UnityEngine;

public class voltarNormal : MonoBehaviour
{
    public GameObject tela;
    public movimentoPlayer personagem;
    public PauseMenu pause;
    public Rigidbody2D playerRigidbody;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            tela.SetActive(false);
            personagem.enabled = true;
            pause.enabled = true;
            playerRigidbody.constraints = RigidbodyConstraints2D.None; //libera o movimento
            playerRigidbody.constraints = RigidbodyConstraints2D.FreezeRotation; //mantém apenas a rotação travada
        }
    }
}
