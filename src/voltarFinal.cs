using System.Collections;
using System.Collections.Generic;
using System.IO; // Necessário para manipulação de arquivos.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On Start, merges the run score from recorde.txt into the top three in melhoresRecordes.txt, then
/// resets recorde.txt to 0. Touching the trigger runs the check again and then loads fase.
/// </summary>
public class voltarFinal : MonoBehaviour
{
    private List<int> melhoresPontuacoes = new List<int>(); // Lista para armazenar os melhores recordes.
    private bool novoRecorde = false; // Indica se o jogador atingiu um novo recorde.
    private string recordeArquivo; // Caminho do arquivo de recorde atual.
    private string melhoresRecordesArquivo; // Caminho do arquivo de melhores recordes.

    [SerializeField]
    Animator animacao; // Referência ao Animator para a transição.
    public GameObject painel; // Painel de transição.
    public string fase; // Nome da cena para a qual será feita a transição.

    void Start()
    {
        recordeArquivo = Path.Combine(Application.dataPath, "Recordes", "recorde.txt");
        melhoresRecordesArquivo = Path.Combine(Application.dataPath, "Recordes", "melhoresRecordes.txt");

        // Carregando os melhores recordes do arquivo e adiciona na lista
        if (File.Exists(melhoresRecordesArquivo))
        {
            // Unparsable fields are skipped rather than read as 0, so "50,,30" gives 50,30, which
            // padding turns into 50,30,0. The list is not re-sorted here. Every writer shown saves
            // it in descending order.
            foreach (string linha in File.ReadAllText(melhoresRecordesArquivo).Split(','))
            {
                if (int.TryParse(linha, out int valor))
                {
                    melhoresPontuacoes.Add(valor); // Converte e adiciona à lista.
                }
            }
        }

        // Garante que existam pelo menos 3 valores na lista.
        while (melhoresPontuacoes.Count < 3)
        {
            melhoresPontuacoes.Add(0);
        }

        VerificarRecorde(); // Verifica se a pontuação atual bate com os melhores recordes.
    }

    // Verifica o recorde atual e atualiza os melhores recordes, se necessário.
    void VerificarRecorde()
    {
        int pontuacaoAtual = LerPontuacaoAtual(); // Obtém a pontuação atual.
        Debug.Log("Pontuação atual: " + pontuacaoAtual); // Exibe a pontuação atual no log.

        // Verifica se a pontuação já existe na lista de melhores pontuações
        if (melhoresPontuacoes.Contains(pontuacaoAtual))
        {
            Debug.Log("Pontuação já existente nos melhores recordes. Não será salva.");
        }
        else if (pontuacaoAtual > melhoresPontuacoes[2]) // Verifica se é maior que o terceiro lugar.
        {
            melhoresPontuacoes.Add(pontuacaoAtual); // Adiciona a nova pontuação à lista.
            melhoresPontuacoes.Sort((a, b) => b.CompareTo(a)); // Ordena a lista em ordem decrescente.
            melhoresPontuacoes = melhoresPontuacoes.GetRange(0, 3); // Mantém apenas os 3 melhores.
            novoRecorde = true;
            SalvarMelhoresPontuacoes();
        }
        // recorde.txt is zeroed whether or not the score entered the table, so the same run is not
        // counted again on a later load.
        ZerarPontuacaoAtual();
        // Exibe a lista de melhores pontuações no log.
        Debug.Log("Melhores Pontuações após verificação: " + string.Join(", ", melhoresPontuacoes));
    }

    // Lê a pontuação atual do arquivo de recorde
    int LerPontuacaoAtual()
    {
        // A missing file and non-numeric text both give 0.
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

    // Salva os três melhores recordes no arquivo melhoresRecordes.txt
    void SalvarMelhoresPontuacoes()
    {
        string data = string.Join(",", melhoresPontuacoes); // Junta os valores da lista com vírgulas.
        File.WriteAllText(melhoresRecordesArquivo, data); // Salva os dados no arquivo.
        Debug.Log("Novas pontuações salvas: " + data); // Exibe as pontuações salvas no log.
    }

    //Metódo que zera a pontuaçao atual
    void ZerarPontuacaoAtual()
    {
            File.WriteAllText(recordeArquivo, "0");
            Debug.Log("Pontuação atual zerada no arquivo.");
        
    }

    public IEnumerator CarregarCena(string cena)
    {
        yield return new WaitForSeconds(2f); // Aguarda a animação de trnsição
        SceneManager.LoadSceneAsync(cena); // Carrega a nova cena
    }

    // Metóto que será executado quando o player entrar na área.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !painel.activeSelf)
        {
            VerificarRecorde();
            ZerarPontuacaoAtual();
            // The fade and panel start only after the file writes, and the load then waits 2 s in
            // CarregarCena.
            animacao.SetTrigger("EfeitoFade"); // Aciona a animação da transição
            painel.SetActive(true); // Ativa o painel de transição
            StartCoroutine(CarregarCena(fase)); // Inicia a coroutine para carregar a cena.
        }
    }
}
