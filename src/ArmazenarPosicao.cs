using UnityEngine;

//Armazenar a posição da plataforma para o player respawnar caso morra antes de pular
public class ArmazenarPosicao : MonoBehaviour
{
    /// <summary>
    /// Last platform position touched by the player, kept for respawn.
    /// </summary>
    public Vector3 posicaoAtual;
    public Transform plataforma;
    public PuloParaPlataforma pula;


    void FixedUpdate()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Armazenar();
        }

        //Para pular automaticamente para a feneda
        if (other.CompareTag("Puma"))
        {
            pula.PularPlataforma();
        }
    }

    public void Armazenar()
    {
        posicaoAtual = new Vector3(plataforma.position.x, plataforma.position.y, plataforma.position.z);
    }
}
