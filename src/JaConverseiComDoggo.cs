/*
 * Each frame, enables one of the two Doggo dialogue components on this GameObject, chosen by
 * PlayerPrefs "Doggo". A value of 1 enables DoggoAviso and the interaction text, and any other
 * value re-enables DialogoDoDoggo. Start finds both components with GetComponent, so they must sit
 * on this same GameObject.
 */
using UnityEngine;

public class JaConverseiComDoggo : MonoBehaviour
{
    private DialogoDoDoggo dialogoPrimeiro;
    public GameObject textoDeInteracao;
    private DoggoAviso dialogoSegundo;
    
    
    void Start()
    {
        dialogoPrimeiro = GetComponent<DialogoDoDoggo>();
        dialogoSegundo = GetComponent<DoggoAviso>();
    }

    private void Update()
    {
        if (PlayerPrefs.GetInt("Doggo") == 1)
        {
            dialogoPrimeiro.enabled = false;
            dialogoSegundo.enabled = true;
            textoDeInteracao.SetActive(true);
        }
        else
        {
            dialogoPrimeiro.enabled = true;
            dialogoSegundo.enabled = false;
            textoDeInteracao.SetActive(false);
        }
    }
    
}
