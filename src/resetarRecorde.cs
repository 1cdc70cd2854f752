using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Lets the player clear the top-three file by pressing E inside the trigger.
/// </summary>
public class resetarRecorde : MonoBehaviour
{
    private List<int> melhoresPontuacoes = new List<int>();
    private bool podeInteragir = false;
    private string filePath;
    public AudioSource audio;
    public TabelaDePontaocao tabelaDePontuacao;

    void Start()
    {
        filePath = Path.Combine(Application.dataPath, "Recordes", "melhoresRecordes.txt");

        if (File.Exists(filePath))
        {
            string[] data = File.ReadAllText(filePath).Split(',');
            // This always yields three entries. Unparsable fields become 0 and extra fields are
            // ignored.
            for (int i = 0; i < 3; i++)
            {
                if (i < data.Length)
                {
                    int pontuacao = 0;
                    int.TryParse(data[i], out pontuacao);
                    melhoresPontuacoes.Add(pontuacao);
                }
                else
                {
                    melhoresPontuacoes.Add(0); // Adiciona 0 se não houver valor suficiente.
                }
            }
        }
        else
        {
            // The folder must exist before the first write, since WriteAllText does not create it.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, "0,0,0");
            melhoresPontuacoes.Add(0);
            melhoresPontuacoes.Add(0);
            melhoresPontuacoes.Add(0);
        }
    }

    void Update()
    {
        if (podeInteragir && Input.GetKeyDown(KeyCode.E))
        {
            // Every press plays the sound and rewrites the file with 0,0,0.
            audio.Play();
            Resetar();
        }
    }

    // Metódo para poder resetar a pontuaçao
    void Resetar()
    {
        // Indices 0 to 2 are valid because Start always adds exactly three values.
        melhoresPontuacoes[0] = 0;
        melhoresPontuacoes[1] = 0;
        melhoresPontuacoes[2] = 0;
        SalvarPontuacoes();
        tabelaDePontuacao.CarregarPontuacoes();
        tabelaDePontuacao.AtualizarPainel();
    }

    // Metódo para salvar a pontuaçao
    void SalvarPontuacoes()
    {
        string data = string.Join(",", melhoresPontuacoes); // Junta os valores com vírgula.
        // The directory exists here because Start creates it when the file is missing.
        File.WriteAllText(filePath, data); // Salva os valores no arquivo.
        Debug.Log("Pontuações resetadas e salvas: " + data); // Exibe os valores no log.
    }

    // Detecta quando o jogador entra no trigger (área de interação)
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = true;
        }
    }

    // Detecta quando o jogador sai do trigger.
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            podeInteragir = false;
        }
    }
}
