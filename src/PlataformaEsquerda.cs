/*
 * Spawns platforms on the left side, one per physics step while this object sits below
 * pontoGeradorPlataformas. Each time it draws a prefab and a vertical gap and moves up by that
 * prefab's collider width plus the gap. It then picks an X between -6.5 and -2.6 and keeps at
 * least distanciaMinimaHorizontal from the previous X. Finally it instantiates the same prefab
 * whose width set the step.
 */
using UnityEngine;

public class PlataformaEsquerda : MonoBehaviour
{
    public GameObject[] plataformasPrefabs;
    public Transform pontoGeradorPlataformas;
    public float distanciaMinimaEntrePlataformas;  
    public float distanciaMaximaEntrePlataformas;

    public float distanciaMinimaHorizontal;
    public Transform limiteDireitoPlataforma;     
    /// <summary>
    /// Filled in Start from each prefab's BoxCollider2D size.x, so every prefab needs that collider
    /// for Start to read.
    /// </summary>
    private float[] largurasDasPlataformas;
    

    /// <summary>
    /// Starts as the zero vector, so the first platform is measured against an X of 0.
    /// </summary>
    private Vector3 ultimaPosicaoPlataforma;      
    private int plataformaAleatoria;              
    private float larguraPlataformaAtual;         
    private float deslocamentoHorizontal;          
    private float distanciaEntrePlataformas;       

    private void Start()
    {
        largurasDasPlataformas = new float[plataformasPrefabs.Length];

        for (int i = 0; i < plataformasPrefabs.Length; i++)
        {
            largurasDasPlataformas[i] = plataformasPrefabs[i].GetComponent<BoxCollider2D>().size.x;
        }
    }

    private void FixedUpdate()
    {
        GerarPlataformas();
    }

    private void GerarPlataformas()
    {
        if (transform.position.y < pontoGeradorPlataformas.position.y)
        {
            distanciaEntrePlataformas = Random.Range(distanciaMinimaEntrePlataformas, distanciaMaximaEntrePlataformas);
            plataformaAleatoria = Random.Range(0, plataformasPrefabs.Length);
            larguraPlataformaAtual = largurasDasPlataformas[plataformaAleatoria];

           
            float minX = -6.5f; 
            float maxX =  -2.6f; 
            deslocamentoHorizontal = Random.Range(minX, maxX); 

            
            // A width of 2.5 and a gap of 1 raise the spawner 3.5 units before the platform is
            // placed.
            transform.position = new Vector3(deslocamentoHorizontal, transform.position.y + larguraPlataformaAtual + distanciaEntrePlataformas, transform.position.z);

            
            // With a previous X of -4, a new X of -3.5 and a minimum of 1.5, the new one lies to
            // the right and moves to -2, which is outside the -6.5 to -2.6 range.
            if (Mathf.Abs(transform.position.x - ultimaPosicaoPlataforma.x) < distanciaMinimaHorizontal)
            {
                transform.position = new Vector3(
                    transform.position.x < ultimaPosicaoPlataforma.x ? transform.position.x - distanciaMinimaHorizontal : transform.position.x + distanciaMinimaHorizontal,
                    transform.position.y,
                    transform.position.z);
            }
            
            
            
            ultimaPosicaoPlataforma = transform.position;
            Instantiate(plataformasPrefabs[plataformaAleatoria], transform.position, Quaternion.identity);
        }
        
        
    }
    
}
