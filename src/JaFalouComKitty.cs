using UnityEngine;

/// <summary>
/// Same swap as JaFalouComBam, driven by the "Kitty" flag and without an interaction text.
/// </summary>
public class JaFalouComKitty : MonoBehaviour
{
    private KittyDialago dialogoPrimeiro; // Referência ao script de diálogo 1
    private KittyAviso dialogoSegundo; // Referência ao script de diálogo 2

    void Start()
    {
        // Obtém os componentes de diálogo
        dialogoPrimeiro = GetComponent<KittyDialago>();
        dialogoSegundo = GetComponent<KittyAviso>();
    }

    void Update()
    {
        // Verifica a condição do PlayerPrefs
        if (PlayerPrefs.GetInt("Kitty") == 1)
        {

                 dialogoPrimeiro.enabled = false; // Desativa o script 1
                dialogoSegundo.enabled = true;  // Ativa o script 2
        }
        else
        {
            dialogoPrimeiro.enabled = true;  // Ativa o script 1
            dialogoSegundo.enabled = false; // Desativa o script 2
        }
    }
}
