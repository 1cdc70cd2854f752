/*
 * Keeps at most one hawk from this spawner alive. Every 10 to 12 seconds it checks whether the
 * last spawned hawk is gone. If it is, it instantiates the prefab at a fixed left or right X and a
 * random height within 3 units of this object. It then hands the scene's player to the new hawk's
 * Gaviao, DetectorGaviao and ataqueGaviao components.
 */
using System.Collections;
using UnityEngine;


public class GaviaoSpawner : MonoBehaviour
{
    public GameObject gaviao;
    public Transform player;
    public float posicaoInicialInimigoEsquerda = -10f;
    public float posicaoInicialInimigoDireita = 10f;
    private Vector3 startPos;
    private GameObject inimigoAtual;


    private void Start()
    {
        StartCoroutine(RelocarInimigos());
    }

    

    IEnumerator RelocarInimigos()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(10f, 12f));

            // Unity's overloaded null check is true once the instance is destroyed, which is what
            // allows the next spawn.
            if (inimigoAtual == null)
            {
                float y = Random.Range(-3f + transform.position.y, 3f +transform.position.y);
             
                // The integer Random.Range excludes its maximum, so lado is 0, 1 or 2: 0 and 1
                // choose the left X and 2 the right, about two to one.
                float lado = Random.Range(0,3);
                float x= 0f;
                
                if (lado <= 1)
                {
                    x = posicaoInicialInimigoEsquerda;
                }
                else
                {
                    x = posicaoInicialInimigoDireita;
                }
                startPos = new Vector3(x, y, 0);
                inimigoAtual = Instantiate(gaviao, startPos, Quaternion.identity);
                // A prefab cannot hold the scene's player, so each new hawk gets it here.
                inimigoAtual.GetComponent<Gaviao>().player = player;
                inimigoAtual.GetComponentInChildren<DetectorGaviao>().player = player;
                ataqueGaviao ataque = inimigoAtual.GetComponentInChildren<ataqueGaviao>();
                ataque.movimentoPlayer = player.GetComponent<movimentoPlayer>();
                ataque.jeff = player.GetComponent<Animator>();
            }
        }
    }
}
