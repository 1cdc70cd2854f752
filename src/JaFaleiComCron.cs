using UnityEngine;

public class JaFaleiComCron : MonoBehaviour
{
    CronDialogos dialogoPrimeiro;

    [SerializeField] GameObject textoDeInteracao;

    // Start is called before the first frame update
    void Start()
    {
        dialogoPrimeiro = GetComponent<CronDialogos>();

        dialogoSegundo = GetComponent<CronAviso>();
    }

    CronAviso dialogoSegundo;

    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 when "Cron" was never saved, so the first conversation
        // stays active until progress stores 1. This is checked every frame, so the switch happens
        // without reloading.
        if(PlayerPrefs.GetInt("Cron") == 1)
        {
            dialogoPrimeiro.enabled = false;

            dialogoSegundo.enabled = true;

            if(textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(true); // Ativando o texto de aviso
            }
        }
        else
        {
            dialogoPrimeiro.enabled = true;

            dialogoSegundo.enabled = false;

            if (textoDeInteracao != null)
            {
                textoDeInteracao.SetActive(false); // Desativando o texto de aviso
            }
        }
    }
}
