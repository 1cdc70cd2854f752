using System.Collections;
using UnityEngine;

/// <summary>
/// Spawner that every cycle warns at one of three X lanes, then drops a rock there above the
/// player.
/// </summary>
public class Pedras : MonoBehaviour

{

    public GameObject pedrasPrefab; // Prefab da pedra que vai cair
    public Transform player; // Referência ao player
    public GameObject anim; // Objeto de aviso de onde a pedra vai cair
    public AudioSource alertaAudio; // AudioSource para o som de alerta

    public float limiteY = -7f; // Quando o player chegar nesse Y a pedra vai ser destruida
    public float distanciaSeguraY = 10f; // Distância fixa do player (para evitar sobreposição if not)
    private int ultimaPosicao = -1; // Guarda a última posição usada

    void Start()
    {
        StartCoroutine(GerarOndeVaiCair());
    }

    IEnumerator GerarOndeVaiCair()
    {
        // Leaves the loop only by destroying itself when far below the player.
        while (true) // Loop contínuo
        {
            // Destroi as pedras se chegar a uma certo limite em Y
            if (transform.position.y <= player.position.y + limiteY)
            {
                Destroy(gameObject);
                yield break;
            }

            yield return new WaitForSeconds(5f);

            // Geração de um índice aleatório (1 a 3) diferente da última posição
            int posicao;
            // Never the same lane twice in a row; Random.Range with ints excludes the top, so
            // values are 1 to 3.
            do
            {
                posicao = Random.Range(1, 4);
            }
            while (posicao == ultimaPosicao); // Garante que não caia no mesmo lugar

            ultimaPosicao = posicao; // Atualiza para evitar repetição


            // Ajusta a posição X de acordo com a seleção aleatória
            Vector3 novaPosicao = transform.position;

            if (posicao == 1)
            {
                // Lanes are x = -5, 0 and 5, always distanciaSeguraY above the player at spawn
                // time.
                novaPosicao = new Vector3(-5f, player.position.y + distanciaSeguraY, transform.position.z);
            }
            else if (posicao == 2)
            {
                novaPosicao = new Vector3(0f, player.position.y + distanciaSeguraY, transform.position.z);
            }
            else if (posicao == 3)
            {
                novaPosicao = new Vector3(5f, player.position.y + distanciaSeguraY, transform.position.z);
            }

            // Ativa o objeto de aviso antes de spawnar a pedra
            anim.transform.position = new Vector3(novaPosicao.x, anim.transform.position.y, anim.transform.position.z);
            anim.SetActive(true);
            alertaAudio.Play();

            // Espera 2 segundos antes de confirmar a queda
            yield return new WaitForSeconds(2f);

            // Desativa o objeto de aviso e spawna a pedra
            anim.SetActive(false);
            alertaAudio.Stop();
            // A cycle lasts 7 seconds: 5 of waiting plus 2 of warning.
            Instantiate(pedrasPrefab, novaPosicao, Quaternion.identity);


        }


    }


}
