/*
 * Loads the three best scores from a comma-separated file, keeps them sorted from highest to
 * lowest and writes them to three labels. CarregarPontuacoes must run before AtualizarPainel or
 * AdicionarPontuacao, since both read positions 0 to 2; AdicionarPontuacao merges a new score and
 * saves the file.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.IO;

public class TabelaDePontaocao : MonoBehaviour
{
    public TMP_Text melhor1Text;
    public TMP_Text melhor2Text;
    public TMP_Text melhor3Text;

    private List<int> melhoresPontuacoes = new List<int>();
    private string filePath;

    void Start()
    {
        filePath = Path.Combine(Application.dataPath, "Recordes", "melhoresRecordes.txt");
        CarregarPontuacoes();
        AtualizarPainel();
    }
    void Update()
    {
        // Texts are rewritten every frame from the in-memory list. The file is read in Start and
        // again when resetarRecorde clears it.
        AtualizarPainel();
    }

    public void CarregarPontuacoes()
    {
        if (File.Exists(filePath))
        {
            string[] data = File.ReadAllText(filePath).Split(',');
            melhoresPontuacoes.Clear();
            // Exactly three entries are built: missing or unparsable fields become 0 and extra
            // fields are ignored, e.g. "50,x" gives 50, 0, 0.
            for (int i = 0; i < 3; i++)
            {
                int pontuacao = 0;
                if (i < data.Length)
                {
                    int.TryParse(data[i], out pontuacao);
                }
                melhoresPontuacoes.Add(pontuacao);
            }
        }
        else
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, "0,0,0");
            melhoresPontuacoes.Clear();
            melhoresPontuacoes.Add(0);
            melhoresPontuacoes.Add(0);
            melhoresPontuacoes.Add(0);
        }

        // A descending sort puts the highest score at index 0, whatever order the file held.
        melhoresPontuacoes.Sort((a, b) => b.CompareTo(a));
    }

    public void AtualizarPainel()
    {
        if (melhoresPontuacoes.Count > 0)
        {
            melhor1Text.text = "Primeiro Lugar: " + melhoresPontuacoes[0];
            melhor2Text.text = "Segundo Lugar: " + melhoresPontuacoes[1];
            melhor3Text.text = "Terceiro Lugar: " + melhoresPontuacoes[2];
        }
    }

    public void AdicionarPontuacao(int novaPontuacao)
    {
        // Only a score above third place enters; e.g. with 90, 60, 40 a score of 70 is added,
        // sorted to 90, 70, 60, 40 and cut back to three.
        if (novaPontuacao > melhoresPontuacoes[2])
        {
            melhoresPontuacoes.Add(novaPontuacao);
            melhoresPontuacoes.Sort((a, b) => b.CompareTo(a));
            melhoresPontuacoes = melhoresPontuacoes.GetRange(0, 3);
            SalvarPontuacoes();
            AtualizarPainel();
        }
    }

    void SalvarPontuacoes()
    {
        string data = string.Join(",", melhoresPontuacoes);
        File.WriteAllText(filePath, data);
        Debug.Log("Novas pontuações salvas: " + data);
    }
}
