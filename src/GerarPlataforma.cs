/*
 * Every two to four seconds, spawns one random prefab near the right spawn point and one near the
 * left, each at a random height above its point and a random sideways offset outward. Each side
 * keeps its own list of every position it has used and skips a spawn that would land closer than
 * distanciaX to any of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GerarPlataforma : MonoBehaviour
{
    public GameObject[] plataformasDireita;
    public GameObject[] plataformasEsquerda;
    public Transform geradorPlataformaDireita;
    public Transform geradorPlataformaEsquerda;
    public float distanciaMin;
    public float distanciaMax;
    public float distanciaX;

    private List<Vector3> plataformasGeradasDireita = new List<Vector3>();
    private List<Vector3> plataformasGeradasEsquerda = new List<Vector3>();

    void Start()
    {
        StartCoroutine(GerarPlataformas());
    }

    IEnumerator GerarPlataformas()
    {
        while (true)
        {
            // The float overload of Random.Range includes both ends, so each wait falls anywhere
            // in [2, 4] seconds.
            yield return new WaitForSeconds(Random.Range(2f, 4f));

            GerarPlataformaDireita();
            GerarPlataformaEsquerda();
        }
    }

    private void GerarPlataformaDireita()
    {
        float posicao = Random.Range(distanciaMin, distanciaMax);
        // The int overload excludes its upper bound, so escolha is a valid index into the array.
        int escolha = Random.Range(0, plataformasDireita.Length);
        Vector3 posicaoPlataformaDireita = new Vector3(geradorPlataformaDireita.position.x + Random.Range(0f, distanciaX), geradorPlataformaDireita.position.y + posicao, geradorPlataformaDireita.position.z);

        if (VerificarColisao(plataformasGeradasDireita, posicaoPlataformaDireita))
        {
            Instantiate(plataformasDireita[escolha], posicaoPlataformaDireita, Quaternion.identity);
            plataformasGeradasDireita.Add(posicaoPlataformaDireita);
        }
    }

    private void GerarPlataformaEsquerda()
    {
        float posicao = Random.Range(distanciaMin, distanciaMax);
        int escolha = Random.Range(0, plataformasEsquerda.Length);
        // Subtracting the offset here, where the right side adds it, pushes left platforms further
        // left.
        Vector3 posicaoPlataformaEsquerda = new Vector3(geradorPlataformaEsquerda.position.x - Random.Range(0f, distanciaX), geradorPlataformaEsquerda.position.y + posicao, geradorPlataformaEsquerda.position.z);

        if (VerificarColisao(plataformasGeradasEsquerda, posicaoPlataformaEsquerda))
        {
            Instantiate(plataformasEsquerda[escolha], posicaoPlataformaEsquerda, Quaternion.identity);
            plataformasGeradasEsquerda.Add(posicaoPlataformaEsquerda);
        }
    }

    /// <summary>
    /// Returns true when the spot is free. With distanciaX 3, an existing (0,5,0) and a new
    /// (2,6,0), the distance is about 2.24, so the spawn is refused. The lists only grow, so old
    /// positions keep blocking new ones.
    /// </summary>
    private bool VerificarColisao(List<Vector3> plataformasGeradas, Vector3 novaPosicao)
    {
        foreach (var posicaoExistente in plataformasGeradas)
        {
            if (Vector3.Distance(posicaoExistente, novaPosicao) < distanciaX)
            {
                return false;
            }
        }
        return true;
    }

}
