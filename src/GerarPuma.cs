/*
 * Every 5 seconds, if no puma from this script is alive, spawns one 2 units above the latest
 * platform position reported by geraPlataformas. A zero vector from that call is treated as "no
 * platform yet" and skips the spawn.
 */
using System.Collections;
using UnityEngine;

public class GerarPuma : MonoBehaviour
{
    public GameObject pumaPrefab;
    public GameObject pumaInstanciado = null;
    
    public geraPlataformas plataformaScript;

    void Start()
    {
        StartCoroutine(GerarPumaPeriodicamente());
    }

    IEnumerator GerarPumaPeriodicamente()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);

            // A destroyed instance compares equal to null in Unity, so a new puma appears only
            // after the previous one is destroyed.
            if (pumaInstanciado == null)
            {
                if (plataformaScript != null)
                {
                    Vector3 ultimaPosicao = plataformaScript.GetUltimaPosicaoPlataforma();
                    if (ultimaPosicao != Vector3.zero)
                    {
                        pumaInstanciado =  Instantiate(pumaPrefab, new Vector3(ultimaPosicao.x, ultimaPosicao.y +2 , ultimaPosicao.z ), Quaternion.identity);
                    }
                }
            }
           
        }
    }
}
