using UnityEngine;

/// <summary>
/// Picks which Bam dialogue is active from the stored "Bam" flag; both dialogue components must be
/// on this same object.
/// </summary>
public class JaFalouComBam : MonoBehaviour
{
    private BamDialogo dialogoPrimeiro; // Referência ao script de diálogo 1
    [SerializeField] private GameObject textoDeInteracao; // Texto de interação exibido após o primeiro diálogo
    private BamAviso dialogoSegundo; // Referência ao script de diálogo 2

    void Start()
    {
        // Obtém os componentes de diálogo
        dialogoPrimeiro = GetComponent<BamDialogo>();
        dialogoSegundo = GetComponent<BamAviso>();
    }

    /// <summary>
    /// Checked every frame, so the swap takes effect in the same frame BamDialogo writes the flag.
    /// </summary>
    void Update()
    {
        // Verifica a condição do PlayerPrefs
        if (PlayerPrefs.GetInt("Bam") == 1)
        {
            // Disabling BamDialogo stops its Update, so its E key no longer opens the first
            // dialogue.
            dialogoPrimeiro.enabled = false; // Desativa o script 1
            dialogoSegundo.enabled = true;  // Ativa o script 2
            if (textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(true); // Exibe o texto de interação
            }
        }
        else
        {
            dialogoPrimeiro.enabled = true;  // Ativa o script 1
            dialogoSegundo.enabled = false; // Desativa o script 2
            if (textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(false); // Esconde o texto de interação
            }
        }
    }
}
