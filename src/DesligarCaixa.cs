/*
 * Hides the tela object on the frame E is pressed.
 */
using UnityEngine;

public class DesligarCaixa : MonoBehaviour
{
    public GameObject tela;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            tela.SetActive(false);
        }
    }
}
