using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Platform that, on one in three runs, sways and vanishes 3 seconds after the player steps on it,
/// then returns.
/// </summary>
public class plataformaDestroy : MonoBehaviour
{
    [SerializeField] private bool podeDestruir;

    // Velocidade e amplitude do tremor (balanço)
    private bool playerPisou = false;
    private float velocidadeMovimento = 0.8f;
    private float limiteMovimento = 0.4f;

    // Tempo até a plataforma ser reativada
    [SerializeField] private float tempoReativacao = 5f;
    public GameObject plataforma;

    private AudioSource audio;
    private Vector3 posicaoInicial;
    private Coroutine balanco;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        posicaoInicial = transform.position;
        // Range(0, 3) gives 0, 1 or 2, so only 1 of 3 outcomes makes it breakable.
        int i = UnityEngine.Random.Range(0, 3);
        if (i == 1)
        {
            podeDestruir = true;
        }
        Debug.Log(i);
    }


    IEnumerator DestoiDepois()
    {

        yield return new WaitForSeconds(3f);
        audio.Play();


        // Disables the child reference plataforma, not this object, so the coroutines on this
        // object keep running.
        plataforma.SetActive(false);


        // Espera 5 segundos e reativa a plataforma
        yield return new WaitForSeconds(tempoReativacao);
        ReativarPlataforma();

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && podeDestruir)
        {
            Debug.Log("Plataforma destruível. Movimento iniciado e destruindo em breve...");

            // Evita múltiplos contatos no Trigger
            if (!playerPisou)
            {
                playerPisou = true; // Marca que a plataforma foi pisada
                balanco = StartCoroutine(MoverPlataforma());
                StartCoroutine(DestoiDepois());
            }
        }
    }

    IEnumerator MoverPlataforma()
    {
        float tempo = 0;

        // Stops when the platform is reactivated, or when podeDestruir becomes false.
        while (true) // Movimento leve constante
        {
            // Sway of ±0.4 units with a period of about 2π/0.8 ≈ 7.9 seconds.
            float deslocamento = Mathf.Sin(tempo * velocidadeMovimento) * limiteMovimento;
            transform.position = posicaoInicial + new Vector3(deslocamento, 0, 0);

            tempo += Time.deltaTime;

            // Verifica se a plataforma ainda pode ser destruída
            if (!podeDestruir)
            {
                yield break; // Sai da função caso não possa destruir
            }

            yield return null;
        }
    }

    // Função para ativar a plataforma novamente
    void ReativarPlataforma()
    {
        plataforma.SetActive(true);
        StopCoroutine(balanco);
        // Resets the sway offset so the next step starts from the original spot.
        transform.position = posicaoInicial;
        playerPisou = false; // Reseta o estado para permitir nova destruição

        Debug.Log("Plataforma reativada!");
    }
}
