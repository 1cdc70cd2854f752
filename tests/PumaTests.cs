/*
 * Builds a puma prefab from its parts and checks its spawner, chase, patrol, leap attack and
 * platform following. Puma, MovimentoPuma and the child triggers all work on the same Rigidbody2D,
 * so a test that checks one mover disables the other first. Triggers are fired with Enter and Exit
 * against the shared player. Fixed seeds make the random patrol turns repeat.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PumaTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance of the test class for each test, so every test gets a fresh
    /// player.
    /// </summary>
    readonly movimentoPlayer jeff = Player();

    // The puma prefab: body with MovimentoPuma and Puma; children for the jump trigger, the
    // platform detector with its follower, the player detector and the attack.
    GameObject PumaPrefab()
    {
        GameObject puma = Prefab("Puma");
        puma.tag = "Puma";
        Add<Rigidbody2D>(puma);
        Add<BoxCollider2D>(puma);
        var anim = Add<Animator>(puma);
        var andar = Add<MovimentoPuma>(puma);
        andar.player = jeff.transform;
        // The mask selects layer 8 alone as the platform layer for MovimentoPuma.
        andar.platformLayer = 1 << 8;
        var correr = Add<Puma>(puma);
        correr.player = jeff.transform;
        var plataformas = Add<DetectorDePlataformaPuma>(Child(puma, "Plataformas"));
        plataformas.objetoPerseguidor = Child(puma, "Alvo");
        correr.correr = Add<PuloParaPlataforma>(Child(puma, "Pulo"));
        correr.correr.Movimento = correr;
        correr.correr.ForcaDoPulo = 2;
        Set(correr.correr, "pulo", plataformas);
        var detector = Add<DetectorPuma>(Child(puma, "Detector"));
        (detector.player, detector.puma, detector.anim) = (jeff.transform, puma, anim);
        Add<AudioSource>(detector.gameObject).clip = Clip(1);
        detector.ataque = Child(puma, "Ataque");
        Add<ataquePuma>(detector.ataque);
        return puma;
    }

    GameObject Spawn(float x, float y)
    {
        return Object.Instantiate(PumaPrefab(), new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>
    /// Looks up a named child of the puma and returns its component of type T.
    /// </summary>
    static T Part<T>(GameObject puma, string child)
    {
        return puma.transform.Find(child).GetComponent<T>();
    }

    [Fact]
    public void EveryFiveSecondsWithNoPumaOneAppearsTwoAboveTheLastPlatform()
    {
        var gera = Add<geraPlataformas>("Marcador");
        gera.pontoGeradorPlataforma = new GameObject("Gerador").transform;
        gera.pontoGeradorPlataforma.position = new Vector3(0, 3, 0);
        gera.pontoLimiteDireito = gera.pontoGeradorPlataforma;
        gera.plataformasPrefabs = new[] { Prefab("Plataforma") };
        Add<BoxCollider2D>(gera.plataformasPrefabs[0]);
        (gera.distanciaMinimaVertical, gera.distanciaMaximaVertical) = (1, 1);
        var gerar = Add<GerarPuma>("GerarPuma");
        gerar.pumaPrefab = PumaPrefab();
        gerar.plataformaScript = gera;

        // Nothing appears for 4.9 s. By 5.1 s one puma stands two units above the last platform
        // the spawner placed.
        Host.Run(4.9f);
        Assert.Empty(Object.FindObjectsOfType<Puma>());
        Host.Run(0.2f);
        Puma puma = Object.FindObjectOfType<Puma>();
        Assert.Equal(gera.GetUltimaPosicaoPlataforma() + new Vector3(0, 2, 0), puma.transform.position);
        // While that puma exists, five more seconds bring no second one.
        Host.Run(5);
        Assert.Single(Object.FindObjectsOfType<Puma>());
        // Unity removes the destroyed object at the end of the frame, so the next five-second
        // cycle finds no puma and spawns a new one.
        Object.Destroy(puma.gameObject);
        Host.Run(5);
        Assert.Single(Object.FindObjectsOfType<Puma>());
    }

    [Fact]
    public void ThePumaChasesAtTwoWhileThePlayerIsInItsTriggerAndGoesFarBelow()
    {
        GameObject puma = Spawn(0, 0);
        // MovimentoPuma is disabled so only Puma sets the velocity.
        puma.GetComponent<MovimentoPuma>().enabled = false;
        var corpo = puma.GetComponent<Rigidbody2D>();
        var pulo = Part<PuloParaPlataforma>(puma, "Pulo");
        jeff.transform.position = new Vector3(5, 0, 0);
        // Entering the jump trigger starts the chase at speed 2 toward the player's side. The
        // sprite flips to scale x -1 when the player is on the left.
        Enter(pulo, jeff);
        Host.Frame();
        Assert.Equal(2, corpo.velocity.x);

        jeff.transform.position = new Vector3(-5, 0, 0);
        Host.Frame();
        Assert.Equal(-2, corpo.velocity.x);
        Assert.Equal(-1, puma.transform.localScale.x);

        // Once the player leaves, the chase stops setting the velocity, so the 7 set by hand
        // survives and moveSpeed reads 1.
        Exit(pulo, jeff);
        corpo.velocity = new Vector2(7, 0);
        Host.Frame();
        Assert.Equal(7, corpo.velocity.x);
        Assert.Equal(1, puma.GetComponent<Puma>().moveSpeed);

        // With the player 8 above, the puma destroys itself, and the Unity null check on the
        // GameObject turns false.
        jeff.transform.position = new Vector3(0, 8, 0);
        Host.Frame();
        Assert.False(puma);
    }

    [Fact]
    public void ThePumaPatrolsOnGrassTurningAtEdgesAndEveryTwoToFourSeconds()
    {
        Random.InitState(8);
        // The grass spans x -5 to 5 around the origin, and the puma starts just above it.
        Ground("grama", 0, 0).size = new Vector2(10, 1);
        GameObject puma = Spawn(0, 0.6f);
        puma.GetComponent<Puma>().enabled = false;
        var corpo = puma.GetComponent<Rigidbody2D>();
        Host.Frame();
        Assert.Equal(2, corpo.velocity.x);
        Assert.True(puma.GetComponent<Animator>().GetBool("puma_andando"));

        // At x 4.8 the puma is near the right end of the grass. Within two frames it reverses and
        // flips.
        puma.transform.position = new Vector3(4.8f, 0.6f, 0);
        Host.Frame();
        Host.Frame();
        Assert.Equal(-2, corpo.velocity.x);
        Assert.Equal(-1, puma.transform.localScale.x);

        puma.transform.position = new Vector3(0, 0.6f, 0);
        var turns = new List<float>();
        // Over 600 frames, each change of x velocity is logged with Time.time. Consecutive turns
        // must be 2 to 4 s apart, with 0.01 s slack for frame timing.
        for (int i = 0; i < 600; i++)
        {
            float before = corpo.velocity.x;
            Host.Frame();
            if (corpo.velocity.x != before)
            {
                turns.Add(Time.time);
            }
        }
        Assert.True(turns.Count >= 3);
        // Zip pairs each turn with the one before it, so First - Second is the gap between them.
        Assert.All(turns.Skip(1).Zip(turns), pair => Assert.InRange(pair.First - pair.Second, 1.99f, 4.01f));

        // At x 20 there is no grass under the puma, and it stands still.
        puma.transform.position = new Vector3(20, 0.6f, 0);
        Host.Frame();
        Assert.Equal(0, corpo.velocity.x);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TouchedOnTheGroundThePumaWindsUpAndLeapsAtThePlayer(bool onGround)
    {
        GameObject puma = Spawn(0, 0);
        Part<PuloParaPlataforma>(puma, "Pulo").pararDePerseguir = true;
        var detector = Part<DetectorPuma>(puma, "Detector");
        jeff.transform.position = new Vector3(3, 4, 0);
        if (onGround)
        {
            // The theory runs once with pedra ground under the puma and once with none.
            Collide(puma.GetComponent<MovimentoPuma>(), Ground("pedra", 0, -1));
        }
        Host.Frame();
        // Touching the detector starts the wind-up animation and disables MovimentoPuma at once.
        Enter(detector, jeff);
        Assert.True(detector.anim.GetBool("puma_preparando"));
        Assert.False(puma.GetComponent<MovimentoPuma>().enabled);
        Host.Run(0.9f);
        Assert.False(detector.ataque.activeSelf);

        // The leap comes 1 s after the touch. Only on the ground does the attack child turn on,
        // the sound play and the body gain velocity (6, 8). In the air nothing moves.
        Host.Run(0.1f);
        Assert.Equal(onGround, detector.ataque.activeSelf);
        Assert.Equal(onGround, detector.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(onGround ? new Vector2(6, 8) : Vector2.zero, puma.GetComponent<Rigidbody2D>().velocity);
        if (onGround)
        {
            // The attack touching the player stores 3 under GameOver and asks for the GameOver
            // scene.
            Enter(detector.ataque.GetComponent<ataquePuma>(), jeff);
            Assert.Equal(3, PlayerPrefs.GetInt("GameOver"));
            Assert.Equal("GameOver", AskedScene);
        }
    }

    [Fact]
    public void ThePumaFollowsTheNearestPlatformAndJumpsTowardItWhenItTouchesOne()
    {
        GameObject puma = Spawn(-4, -2);
        var plataformas = Part<DetectorDePlataformaPuma>(puma, "Plataformas");
        BoxCollider2D longe = Ground("chao", 3, 0);
        BoxCollider2D perto = Ground("chao", 1, -1);
        // The follower goes one unit above each platform the detector meets: the platform at (3,
        // 0) gives (3, 1).
        Enter(plataformas, longe);
        Assert.Equal(new Vector3(3, 1, 0), plataformas.objetoPerseguidor.transform.position);
        // From the puma at (-4, -2), perto at (1, -1) is about 5.1 away and longe at (3, 0) about
        // 7.3, so the follower moves to the nearer one.
        Enter(plataformas, perto);
        Assert.Equal(new Vector3(1, 0, 0), plataformas.objetoPerseguidor.transform.position);

        var guarda = Add<ArmazenarPosicao>(perto.gameObject);
        guarda.plataforma = perto.transform;
        guarda.pula = Part<PuloParaPlataforma>(puma, "Pulo");
        Host.Frame();
        // The player entering the ArmazenarPosicao trigger stores the platform's position.
        Enter(guarda, jeff);
        Assert.Equal(new Vector3(1, -1, 0), guarda.posicaoAtual);
        // The puma's body entering it sets the velocity to (25, 2) through its Pulo trigger.
        Enter(guarda, puma.GetComponent<Rigidbody2D>());
        Assert.Equal(new Vector2(25, 2), puma.GetComponent<Rigidbody2D>().velocity);

        // When the nearer platform leaves, the follower returns to the one still inside.
        Exit(plataformas, perto);
        Assert.Equal(new Vector3(3, 1, 0), plataformas.objetoPerseguidor.transform.position);
    }
}
