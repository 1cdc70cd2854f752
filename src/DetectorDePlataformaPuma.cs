/*
 * Keeps a list of the "chao"-tagged colliders now inside this trigger, and each time that list
 * changes it picks the nearest one and snaps objetoPerseguidor to one unit above it. Entering and
 * leaving both lead to the same recalculation, so the follower only moves on those events, not
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectorDePlataformaPuma : MonoBehaviour
{
    List<Transform> plataformas = new List<Transform>();
    [SerializeField] public Transform plataformaMaisProxima;
    public Vector3 pontoPerseguir;
    public GameObject objetoPerseguidor;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("chao"))
        {
            plataformas.Add(other.transform);
            AtualizarPlataformaMaisProxima();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("chao"))
        {
            plataformas.Remove(other.transform);
            AtualizarPlataformaMaisProxima();
        }
    }

    private void AtualizarPlataformaMaisProxima()
    {
        // With no platforms left, the target is cleared and the point is reset to the origin, but
        // the follower stays where it is.
        if (plataformas.Count == 0)
        {
            plataformaMaisProxima = null;
            pontoPerseguir = Vector3.zero;
            return;
        }

        float distanciaMinima = Mathf.Infinity;
        Transform plataformaProxima = null;

        // Strict less-than means that on a tie the platform added earliest wins: distances 3, 2, 2
        // pick the second entry.
        foreach (Transform plataforma in plataformas)
        {
            float distancia = Vector2.Distance(transform.position, plataforma.position);
            if (distancia < distanciaMinima)
            {
                distanciaMinima = distancia;
                plataformaProxima = plataforma;
            }
        }

        plataformaMaisProxima = plataformaProxima;
        pontoPerseguir = new Vector3(plataformaMaisProxima.position.x, plataformaMaisProxima.position.y + 1, plataformaMaisProxima.position.z);

        MoverObjetoParaPonto();
    }

    private void MoverObjetoParaPonto()
    {
        if (objetoPerseguidor != null && plataformaMaisProxima != null)
        {
            objetoPerseguidor.transform.position = pontoPerseguir;
        }
    }
}
