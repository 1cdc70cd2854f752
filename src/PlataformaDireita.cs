/*
 * Spawns a column of platforms on the right side, one per physics step while this spawner is below
 * the geradorPlataforma point. Each time it moves up by a prefab's collider width plus a random
 * gap and picks a random X between 4.7 and 8. If that X is too close to the previous platform's X,
 * it shifts away by distanciaX. Then it instantiates a random prefab at that spot.
 */
using UnityEngine;

public class PlataformaDireita : MonoBehaviour
{
    public GameObject plataforma;
    public Transform geradorPlataforma;
    public float distanciaEntrePlataformas;
   
    /// <summary>
    /// Collider widths per prefab, in the same order as asPlataformas; they are used as vertical
    /// spacing.
    /// </summary>
    private float[] plataformaLargura;
   

    public float distanciaMin;
    public float distanciaMax;
    private float minLargura;
    public Transform maxLarguraPonto;
    public Vector3 ultimaPlataforma;
    private float maxLargura;
    public float maxLarguraMudou;
    private float larguraMudou;
    public GameObject[] asPlataformas;
    private int selecionePlataforma;
    public float distanciaX;
    

    private void Start()
    {
        plataformaLargura = new float[asPlataformas.Length];
        
        for (int i = 0; i < asPlataformas.Length; i++)
        {
            plataformaLargura[i] = asPlataformas[i].GetComponent<BoxCollider2D>().size.x;
        }
        
        minLargura = transform.position.x;
        maxLargura = maxLarguraPonto.position.x;
       
    }

    private void FixedUpdate()
    {
        GerandoPlataformas();
    }
    
    private void GerandoPlataformas()
    {
        
        if (transform.position.y < geradorPlataforma.position.y) //Posição do gerador de plataformas em Y
        {
            distanciaEntrePlataformas = Random.Range(distanciaMin, distanciaMax);//Intervalo de distancia entre plataformas
            selecionePlataforma = Random.Range(0, asPlataformas.Length);//Pegando o numero aleatorio do vetor de plataformas
            
            float minX = 4.7f;
            float maxX =  8f;
            larguraMudou = Random.Range(minX,maxX); //Nova posição de X
            
            // Y rises by the collider width plus the gap; a width of 3 and a gap of 1.5 lift the
            // spawner 4.5 units.
            transform.position = new Vector3(larguraMudou, transform.position.y + plataformaLargura[selecionePlataforma] + distanciaEntrePlataformas, transform.position.z);

            // With distanciaX 2 and a previous X of 6, a new X of 5 is only 1 away and moves left
            // to 3, while a new X of 7 moves right to 9; the shift can carry X outside the 4.7 to
            // 8 range.
            if (Mathf.Abs(transform.position.x - ultimaPlataforma.x) < distanciaX)
            { // Se a ultima plataforma estiver muito perto, desloca em distanciaX para longe dela
                if (transform.position.x < ultimaPlataforma.x)
                {
                    transform.position = new Vector3(transform.position.x - distanciaX, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + distanciaX, transform.position.y, transform.position.z);
                }
            }

            // Recorded after the shift, so the next platform is compared with where this one was
            // actually placed.
            ultimaPlataforma = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            selecionePlataforma = Random.Range(0, asPlataformas.Length);//Pegando o numero aleatorio do vetor de plataformas
            Instantiate(asPlataformas[selecionePlataforma], transform.position, transform.rotation);
        }
        
    }
}
