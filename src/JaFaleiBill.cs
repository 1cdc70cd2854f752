/*
 * Each frame, enables AvisoBill when PlayerPrefs "Bill" is 1 and dialogoBill otherwise. Finishing
 * dialogoBill therefore switches to AvisoBill, and AvisoBill's EndDialogue, which writes 0,
 * switches back.
 */
using UnityEngine;

public class JaFaleiBill : MonoBehaviour
{
    private dialogoBill dialogoPrimeiro;
    private AvisoBill dialogoSegundo;

    void Start()
    {
        dialogoPrimeiro = GetComponent<dialogoBill>();
        dialogoSegundo = GetComponent<AvisoBill>();
    }

    private void Update()
    {
        if (PlayerPrefs.GetInt("Bill") == 1)
        {
            dialogoPrimeiro.enabled = false;
            dialogoSegundo.enabled = true;
        }
        else
        {
            dialogoPrimeiro.enabled = true;
            dialogoSegundo.enabled = false;
        }
    }
    
}
