using UnityEngine;

/// <summary>
/// Removes this object once it drops below the object named PontoDestruidor, looked up once by name
/// at start.
/// </summary>
public class DestruindoPlataforma : MonoBehaviour
{
    //Destruir a plataforma quando estiver longe do player (baixo)

    public GameObject pontoDestruidor;

    void Start()
    {
        pontoDestruidor = GameObject.Find("PontoDestruidor");
    }

    void FixedUpdate()
    {
        if (transform.position.y < pontoDestruidor.transform.position.y)
        {
            Destroy(this.gameObject);
        }
    }
}
