/*
 * Uses its own transform as a cursor that climbs upward. In each physics step while it is below
 * pontoGeradorPlataforma, it spawns one random prefab. Each spawn picks x in [-4, 4] and raises y
 * by that prefab's collider width plus a random gap. It then pushes the cursor away from the
 * previous spawn if the two are too close, and records the result in ultimaPosicaoPlataforma.
 */
using UnityEngine;

public class geraPlataformas : MonoBehaviour
{
    public Transform pontoGeradorPlataforma;
    public float distanciaVerticalEntrePlataformas;
    public GameObject[] plataformasPrefabs;
    public float distanciaMinimaVertical;
    public float distanciaMaximaVertical;
    public Transform pontoLimiteDireito;
    public float distanciaMinimaHorizontal;

    private float[] largurasDasPlataformas;
    /// <summary>
    /// Stays at Vector3.zero until the first spawn, so the first placement is checked against the
    /// origin.
    /// </summary>
    private Vector3 ultimaPosicaoPlataforma;
    private float limiteEsquerdo;
    private float limiteDireito;
    private float posicaoAleatoriaEixoX;
    private int plataformaAleatoria;

    void Start()
    {
        largurasDasPlataformas = new float[plataformasPrefabs.Length];
        for (int i = 0; i < plataformasPrefabs.Length; i++)
        {
            // Each prefab needs a BoxCollider2D. Index i here matches plataformasPrefabs, so
            // plataformaAleatoria can be used for both arrays.
            largurasDasPlataformas[i] = plataformasPrefabs[i].GetComponent<BoxCollider2D>().size.x;
        }
        limiteEsquerdo = transform.position.x;
        limiteDireito = pontoLimiteDireito.position.x;
    }

    void FixedUpdate()
    {
        GerarPlataformas();
    }

    void GerarPlataformas()
    {
        // Only one platform is made per FixedUpdate, so a far-off target is reached one spawn per
        // step.
        if (transform.position.y < pontoGeradorPlataforma.position.y)
        {
            distanciaVerticalEntrePlataformas = Random.Range(distanciaMinimaVertical, distanciaMaximaVertical);
            plataformaAleatoria = Random.Range(0, plataformasPrefabs.Length);

            posicaoAleatoriaEixoX = Random.Range(-4f, 4f);
            if( plataformasPrefabs[plataformaAleatoria].name == "Plataforma01")
            {
                while (posicaoAleatoriaEixoX > 5 || posicaoAleatoriaEixoX < -5)
                {
                    posicaoAleatoriaEixoX = Random.Range(-5f, 5f);
                }
            }

            transform.position = new Vector3(posicaoAleatoriaEixoX, transform.position.y + largurasDasPlataformas[plataformaAleatoria] + distanciaVerticalEntrePlataformas, transform.position.z);

            // With the last x at 1, a new x of 2 and a minimum of 3, the gap of 1 is too small and
            // the new x is not less, so x becomes 5. The shift starts from the new x, so the final
            // gap can exceed the minimum.
            if (Mathf.Abs(transform.position.x - ultimaPosicaoPlataforma.x) < distanciaMinimaHorizontal)
            {
                transform.position = new Vector3(transform.position.x < ultimaPosicaoPlataforma.x ? transform.position.x - distanciaMinimaHorizontal : transform.position.x + distanciaMinimaHorizontal, transform.position.y, transform.position.z);
            }

            if (Mathf.Abs(transform.position.y - ultimaPosicaoPlataforma.y) < distanciaMinimaVertical)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y < ultimaPosicaoPlataforma.y ? transform.position.y - distanciaMinimaVertical : transform.position.y + distanciaMinimaVertical, transform.position.z);
            }

            ultimaPosicaoPlataforma = transform.position;
            Instantiate(plataformasPrefabs[plataformaAleatoria], transform.position, transform.rotation);
        }
    }

    public Vector3 GetUltimaPosicaoPlataforma()
    {
        return ultimaPosicaoPlataforma;
    }
}
