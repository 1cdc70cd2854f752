/*
 * Tracks the player's highest reached height as a score, shows it every physics step and keeps the
 * best run in a text file in the Recordes folder under the data path. Start reads that file or
 * creates it with 0; ScoreFeito then raises the session best, rewrites the file whenever the
 * stored best is beaten, enables the spawner from 30 upward and places the chosen object above the
 * player once at 80.
 */
using TMPro;
using UnityEngine;
using System.IO;

public class Pontuao : MonoBehaviour
{
    public TMP_Text scoreText;

    private int score;
    private int maiorPontuaoAtual;
    private int novaMaiorPontuao;
    public Transform player;
    public GaviaoSpawner nivel01;
    public GameObject objetoParaPosicionar;
    private bool objetoPosicionado;

    private string filePath;

    void Start()
    {
        filePath = Path.Combine(Application.dataPath, "Recordes", "recorde.txt");
        if (scoreText == null)
        {
            scoreText = GetComponent<TMP_Text>();
        }

        score = 0;
        maiorPontuaoAtual = 0;

        if (File.Exists(filePath))
        {
            // An unreadable file leaves the stored best at 0, because TryParse writes 0 when
            // parsing fails.
            int.TryParse(File.ReadAllText(filePath), out novaMaiorPontuao);
        }
        else
        {
            novaMaiorPontuao = 0;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, novaMaiorPontuao.ToString());
        }
    }

    void FixedUpdate()
    {
        ScoreFeito();
        scoreText.text = "Pontos: " + maiorPontuaoAtual.ToString();
    }

    void ScoreFeito()
    {
        // Score is the floored Y position clamped at 0, e.g. y = 42.7 gives 42 and y = -3.2 gives
        // 0.
        score = Mathf.FloorToInt(player.position.y);
        score = Mathf.Max(score, 0);
        if (score >= 30)
        {
            nivel01.enabled = true;
        }
        // Only new heights count, so falling back down never lowers the shown score.
        if (score > maiorPontuaoAtual)
        {
            maiorPontuaoAtual = score;

            if (maiorPontuaoAtual > novaMaiorPontuao)
            {
                novaMaiorPontuao = maiorPontuaoAtual;
                File.WriteAllText(filePath, novaMaiorPontuao.ToString());
                Debug.Log("Novo recorde salvo: " + novaMaiorPontuao);
            }
        }

        // Verifica se a pontuação atual é maior ou igual a 80 e o objeto ainda não foi posicionado
        if (maiorPontuaoAtual >= 80 && !objetoPosicionado)
        {
            // Ativa o objeto e define sua posição
            nivel01.enabled = true;
            if (objetoParaPosicionar != null)
            {
                objetoParaPosicionar.SetActive(true);
                objetoParaPosicionar.transform.position = new Vector3(player.position.x, player.position.y + 19f, player.position.z);
                objetoPosicionado = true; // Garante que isso aconteça apenas uma vez
            }
            else
            {
                Debug.LogError("Objeto para posicionar não foi atribuído!");
            }
        }
    }
}
