using System.Collections.Generic;
using System.IO; // Necessário para manipulação de arquivos.
using UnityEngine;
using TMPro; // Necessário para interface de texto feita em TextMeshProUGUI.

/// <summary>
/// On the game over scene, folds the run score into the top three. A score that enters the table
/// shows the record panel; any other score shows gameOver at once. recorde.txt is reset to 0 in
/// both cases.
/// </summary>
public class VerficarNovoRecorde : MonoBehaviour
{
    private List<int> melhoresPontuacoes = new List<int>(); // Lista para armazenar os melhores recordes.
    public TMP_Text recordeText; // Texto para exibir o novo recorde na tela.
    public GameObject painel; // Painel da UI para exibir a mensagem de novo recorde.
    public GameObject gameOver;
    private bool novoRecorde = false; // Indica se o jogador atingiu um novo recorde.
    private string recordeArquivo; // Caminho do arquivo de recorde atual.
    private string melhoresRecordesArquivo; // Caminho do arquivo de melhores recordes.

    void Start()
    {
        // Both panels start hidden, so VerificarRecorde reveals exactly one of them.
        painel.SetActive(false);
        gameOver.SetActive(false);
        recordeArquivo = Path.Combine(Application.dataPath, "Recordes", "recorde.txt");
        melhoresRecordesArquivo = Path.Combine(Application.dataPath, "Recordes", "melhoresRecordes.txt");

        if (File.Exists(melhoresRecordesArquivo))
        {
            // Unparsable fields are skipped rather than read as 0. The list is not re-sorted, so
            // the stored order is taken as the ranking.
            foreach (string linha in File.ReadAllText(melhoresRecordesArquivo).Split(','))
            {
                if (int.TryParse(linha, out int valor))
                {
                    melhoresPontuacoes.Add(valor); // Converte e adiciona à lista.
                }
            }
        }

        // Padding makes index 2 readable in VerificarRecorde.
        while (melhoresPontuacoes.Count < 3)
        {
            melhoresPontuacoes.Add(0); // Garante que existam pelo menos 3 valores na lista.
        }

        VerificarRecorde(); // Verifica se a pontuação atual bate com os melhores recordes.
    }

    void Update()
    {
        // Space swaps the record panel for gameOver. novoRecorde is never cleared, so each later
        // press repeats the swap and rewrites the same three values.
        if (novoRecorde && Input.GetKeyDown(KeyCode.Space))
        {
            painel.SetActive(false);
            gameOver.SetActive(true);
            SalvarMelhoresPontuacoes();
        }
    }

    void VerificarRecorde()
    {
        int pontuacaoAtual = LerPontuacaoAtual();
        Debug.Log("Pontuação atual: " + pontuacaoAtual);

        // A score equal to any entry goes straight to gameOver. This includes 0 while the table
        // holds a 0.
        if (melhoresPontuacoes.Contains(pontuacaoAtual))
        {
            Debug.Log("Pontuação já existente nos melhores recordes. Não será salva.");
            gameOver.SetActive(true);
        }
        else if (pontuacaoAtual > melhoresPontuacoes[2])
        {
            melhoresPontuacoes.Add(pontuacaoAtual);
            melhoresPontuacoes.Sort((a, b) => b.CompareTo(a));
            melhoresPontuacoes = melhoresPontuacoes.GetRange(0, 3);
            painel.SetActive(true);

            recordeText.text = pontuacaoAtual.ToString();
            novoRecorde = true;
            SalvarMelhoresPontuacoes();
        }
        else
        {
            gameOver.SetActive(true);
        }
        // Zeroed after the check so that reloading the scene does not re-add this run. Pontuao's
        // next run then compares against 0.
        ZerarPontuacaoAtual();
        Debug.Log("Melhores Pontuações após verificação: " + string.Join(", ", melhoresPontuacoes));
    }

    int LerPontuacaoAtual()
    {
        // A missing file and unparsable text both give 0.
        if (File.Exists(recordeArquivo) && int.TryParse(File.ReadAllText(recordeArquivo), out int pontuacaoAtual))
        {
            Debug.Log("Pontuação lida do arquivo recorde: " + pontuacaoAtual);
            return pontuacaoAtual;
        }
        else
        {
            Debug.LogWarning("Arquivo de recorde não encontrado ou pontuação inválida. Usando 0 como padrão.");
            return 0;
        }
    }

    void SalvarMelhoresPontuacoes()
    {
        string data = string.Join(",", melhoresPontuacoes);
        File.WriteAllText(melhoresRecordesArquivo, data);
        Debug.Log("Novas pontuações salvas: " + data);
    }

    void ZerarPontuacaoAtual()
    {
            File.WriteAllText(recordeArquivo, "0");
            Debug.Log("Pontuação atual zerada no arquivo.");
        
    }
}
