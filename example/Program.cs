// The start: does the host's part that Unity would do for the first scene. It builds the objects the
// scene holds at the beginning of the game, then reads stdin one line a frame and prints what changed.
//   space e q a d escape   keys pressed together, held for one frame, then released
//   touch NAME / leave NAME   OnTriggerEnter2D / OnTriggerExit2D on NAME with the player's collider
//   wait N                 N seconds with no key held
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Tela de título e pausa
var tela = new GameObject("TelaInicio");
var paineis = new GameObject("Paineis");
new GameObject("Slider").transform.parent = paineis.transform;
paineis.SetActive(false);
var pause = new GameObject("Pause").AddComponent<PauseMenu>();
pause.painel = paineis;
pause.enabled = false;

// Jeff, inativo até o jogo começar
var jeff = new GameObject("Jeff") { tag = "Player" };
jeff.transform.position = new Vector3(-5.22f, -3.68f, 0);
var corpo = jeff.AddComponent<Rigidbody2D>();
jeff.AddComponent<Animator>();
jeff.AddComponent<AudioSource>();
var colisor = jeff.AddComponent<BoxCollider2D>();
var movimento = jeff.AddComponent<movimentoPlayer>();
movimento.velocidade = 5;
movimento.ForcaDoPulo = 8;
movimento.sons = Enumerable.Range(0, 8).Select(i => AudioClip.Create("som" + i, 4410, 1, 44100, false)).ToArray();
jeff.SetActive(false);

var menu = new GameObject("Menu").AddComponent<TelaMenu>();
menu.tela = tela;
menu.personagem = jeff;
menu.pause = pause;

// Doggo: primeiro diálogo, diálogo repetido e o aviso "E"
var painelDialogo = new GameObject("PainelDialogo");
var fala = new GameObject("Fala").AddComponent<TextMeshProUGUI>();
var doggo = new GameObject("Doggo");
doggo.AddComponent<AudioSource>().clip = AudioClip.Create("latido", 4410, 1, 44100, false);
var primeiro = doggo.AddComponent<DialogoDoDoggo>();
primeiro.dialogueLines = new[] { "Doggo: Oi, Jeff!", "Doggo: O topo da montanha fica lá em cima.", "Doggo: Cuidado com os gaviões!" };
var repetido = doggo.AddComponent<DoggoAviso>();
repetido.dialogueLines = new[] { "Doggo: Boa escalada, Jeff!", "Doggo: Volte se precisar de ajuda." };
primeiro.dialoguePanel = repetido.dialoguePanel = painelDialogo;
primeiro.dialogueText = repetido.dialogueText = fala;
primeiro.playerController = repetido.playerController = movimento;
primeiro.playerRigidbody = repetido.playerRigidbody = corpo;
var aviso = new GameObject("TextoDeAviso");
aviso.AddComponent<TextMeshProUGUI>().text = "E";
aviso.transform.parent = doggo.transform;
doggo.AddComponent<JaConverseiComDoggo>().textoDeInteracao = aviso;

// Dica do tutorial
var dica = new GameObject("Dica").AddComponent<AparecerTorturial>();
dica.messageText = new GameObject("TextoDica").AddComponent<TextMeshProUGUI>();
dica.message = "A e D andam, Espaço pula";

// Zona de morte abaixo do jogador
var morte = new GameObject("Morte").AddComponent<Morte>();
morte.player = jeff.transform;
morte.transform.position = new Vector3(0, jeff.transform.position.y - morte.distanceY, 0);

// What the host shows: texts on screen, panels, the player's velocity, the time scale, a scene asked for.
var watched = new (string, Func<string>)[]
{
    ("title screen", () => Shown(tela)),
    ("dialogue panel", () => Shown(painelDialogo)),
    ("dialogue", () => fala.text),
    ("Doggo's dialogue", () => primeiro.enabled ? "first" : "repeat"),
    ("prompt", () => Shown(aviso)),
    ("hint", () => dica.messageText.gameObject.activeSelf ? dica.messageText.text : "hidden"),
    ("pause panel", () => Shown(paineis)),
    ("Jeff's velocity", () => corpo.velocity.ToString()),
    ("timeScale", () => Time.timeScale.ToString(CultureInfo.InvariantCulture)),
    ("scene asked for", () => SceneManager.GetActiveScene().name ?? "none"),
};
var seen = new Dictionary<string, string>();

Host.Frame();
PrintChanges();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "wait")
    {
        Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
    }
    else if (words.Length == 2 && (words[0] == "touch" || words[0] == "leave"))
    {
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("  no active object named " + words[1]);
        }
        target?.SendMessage(words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D", colisor);
        Host.Frame();
    }
    else
    {
        var keys = new List<KeyCode>();
        foreach (string word in words)
        {
            if (Enum.TryParse(word, true, out KeyCode key))
            {
                keys.Add(key);
            }
            else
            {
                Console.WriteLine("  unknown key " + word);
            }
        }
        Host.Frame(keys.ToArray());
        PrintChanges();
        Host.Frame();
    }
    PrintChanges();
}

void PrintChanges()
{
    foreach ((string name, Func<string> read) in watched)
    {
        string value = read();
        if (!seen.TryGetValue(name, out string before) || before != value)
        {
            Console.WriteLine($"  {name}: {value}");
            seen[name] = value;
        }
    }
}

static string Shown(GameObject panel)
{
    return panel.activeSelf ? "shown" : "hidden";
}
