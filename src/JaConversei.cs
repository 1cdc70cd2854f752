/*
 * Switches between two dialogue components every frame from the saved "Doggo" flag: at 1 it
 * enables DoggoAviso and shows the TextoDeAviso child, otherwise it enables DialogoDoDoggo and
 * hides that child.
 */
using UnityEngine;

public class JaConversei : MonoBehaviour
{
    DialogoDoDoggo dialogoPrimeiro;

    GameObject textoDeInteracao;

    // Start is called before the first frame update
    void Start()
    {
        dialogoPrimeiro = GetComponent<DialogoDoDoggo>();

        // Find checks direct children by name only; if absent, textoDeInteracao stays null and
        // Update skips showing or hiding it.
        Transform tr = gameObject.transform.Find("TextoDeAviso");

        if (tr != null)
        {
            textoDeInteracao = tr.gameObject;
        }
        else
        {
            Debug.LogWarning("TextoDeAviso não encontrado como filho deste objeto.");
        }

        dialogoSegundo = GetComponent<DoggoAviso>();
    }

    DoggoAviso dialogoSegundo;

    // Update is called once per frame
    void Update()
    {
        // A missing key reads as 0, which selects the first dialogue.
        if(PlayerPrefs.GetInt("Doggo") == 1)
        {
            dialogoPrimeiro.enabled = false;

            dialogoSegundo.enabled = true;

            if (textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(true);
            }
        }
        else
        {
            dialogoPrimeiro.enabled = true;

            dialogoSegundo.enabled = false;

            if (textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(false);
            }
        }
    }
}
