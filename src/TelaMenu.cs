/*
 * On the first Space press, hides the start screen, enables pause handling, shows the character
 * and sets porta to 0; until then time scale is held at 1.
 */
using UnityEngine;

public class TelaMenu : MonoBehaviour
{
    public GameObject tela;
    public GameObject personagem;
    public PauseMenu pause;
    private bool jogoIniciado = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && !jogoIniciado)
        {
            tela.SetActive(false);
            pause.enabled = true;
            if (personagem != null)
            {
                personagem.SetActive(true);
            }
            jogoIniciado = true;
            PlayerPrefs.SetInt("porta", 0);
        }

        if (!jogoIniciado)
        {
            Time.timeScale = 1;
        }
    }
}
