/*
 * Checks the hazards that end a run: the kill zone, the falling rocks with their warning, and the
 * hawk with its spawner, detector and grab. Prefabs are built under an inactive parent and cloned
 * with Instantiate, and Random is seeded where lanes or sides are drawn. Tests advance time with
 * Host, deliver collisions and triggers as messages, and read positions, enabled states, the
 * GameOver code in PlayerPrefs and the scene asked for: 1 after a rock, 2 when a hold runs out, 4
 * from the kill zone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class HazardTests : GameTest
{
    readonly movimentoPlayer jeff = Player();

    [Fact]
    public void TheKillZoneFollowsThePlayerUpOnlyAndEndsTheRun()
    {
        var morte = Add<Morte>("Morte");
        morte.player = jeff.transform;
        morte.transform.position = new Vector3(0, -10, 0);
        jeff.transform.position = new Vector3(0, 5, 0);
        Host.Frame();
        // With the zone at y -10 and the player at 5, one frame puts the zone at -5; the player
        // dropping to 2 leaves it there, as it only moves up.
        Assert.Equal(-5, morte.transform.position.y);
        jeff.transform.position = new Vector3(0, 2, 0);
        Host.Frame();
        Assert.Equal(-5, morte.transform.position.y);

        Enter(morte, jeff);
        Assert.Equal(4, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal("GameOver", AskedScene);
    }

    Pedras Rocks()
    {
        GameObject pedra = Prefab("Pedra");
        Add<BoxCollider2D>(pedra);
        var queda = Add<pedraDestroy>(pedra);
        queda.player = jeff.transform;
        queda.audioSource = Add<AudioSource>(pedra);
        queda.audioSource.clip = Clip(1);
        queda.audioSource.loop = true;
        var pedras = Add<Pedras>("Pedras");
        pedras.pedrasPrefab = pedra;
        pedras.player = jeff.transform;
        pedras.anim = new GameObject("Aviso");
        pedras.anim.SetActive(false);
        pedras.alertaAudio = Add<AudioSource>(pedras.gameObject);
        pedras.alertaAudio.clip = Clip(3);
        return pedras;
    }

    [Fact]
    public void EverySevenSecondsAWarningOverAnotherLaneThenARockAboveThePlayer()
    {
        // The fixed seed gives the same eight lane draws on every run.
        Random.InitState(4);
        Pedras pedras = Rocks();
        jeff.transform.position = new Vector3(1, 2, 0);
        var lanes = new List<float>();
        Host.Run(4.9f);
        Assert.False(pedras.anim.activeSelf);
        Host.Run(0.2f);
        // Warnings come at 5.1 s and then every seven seconds: warning and alert on, two seconds
        // later the warning off and the newest rock at the warned lane at y 12, then five more
        // seconds.
        for (int i = 0; i < 8; i++)
        {
            Assert.True(pedras.anim.activeSelf);
            Assert.True(pedras.alertaAudio.isPlaying);
            lanes.Add(pedras.anim.transform.position.x);
            Host.Run(2);
            Assert.False(pedras.anim.activeSelf);
            Assert.Equal(new Vector3(lanes[i], 12, 0), Object.FindObjectsOfType<pedraDestroy>().Last().transform.position);
            Host.Run(5);
        }
        Assert.Subset(new HashSet<float> { -5, 0, 5 }, lanes.ToHashSet());
        // Pairing each lane with the one before it shows that no lane is warned twice in a row.
        Assert.All(lanes.Skip(1).Zip(lanes), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void ARockKillsThePlayerHidesSnowSoundsWhileSeenAndGoesFarBelow()
    {
        Pedras pedras = Rocks();
        pedraDestroy pedra = Object.Instantiate(pedras.pedrasPrefab, new Vector3(0, 5, 0), Quaternion.identity).GetComponent<pedraDestroy>();
        Host.Frame();
        pedra.gameObject.SendMessage("OnBecameVisible", null);
        Assert.True(pedra.audioSource.isPlaying);
        pedra.gameObject.SendMessage("OnBecameInvisible", null);
        Assert.False(pedra.audioSource.isPlaying);

        // A rock on snow hides the snow for three seconds; a rock on the player saves code 1.
        BoxCollider2D neve = Ground("neve");
        Collide(pedra, neve);
        Assert.False(neve.gameObject.activeSelf);
        Host.Run(3);
        Assert.True(neve.gameObject.activeSelf);

        Collide(pedra, jeff);
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal("GameOver", AskedScene);

        // After a second snow hit and the player moving to y 20, seven seconds leave the rock and
        // the spawner destroyed (a destroyed Object tests false) and the snow active again.
        Collide(pedra, neve);
        jeff.transform.position = new Vector3(0, 20, 0);
        Host.Run(7);
        Assert.False(pedra);
        Assert.False(pedras);
        Assert.True(neve.gameObject.activeSelf);
    }

    // The hawk prefab: Gaviao and MorteGaviao on the body, DetectorGaviao on a child, and the grab
    // on the body or, with garras, on a child of its own.
    GameObject HawkPrefab(bool garras = false)
    {
        GameObject gaviao = Prefab("Gaviao");
        var voo = Add<Gaviao>(gaviao);
        voo.player = jeff.transform;
        var animator = Add<Animator>(gaviao);
        Add<AudioSource>(gaviao);
        // With garras the grab sits on the child Garras, so it must be looked up in children.
        var ataque = Add<ataqueGaviao>(garras ? Child(gaviao, "Garras") : gaviao);
        (ataque.movimentoPlayer, ataque.Gaviao, ataque.animator, ataque.jeff) = (jeff, gaviao.transform, animator, jeff.GetComponent<Animator>());
        Add<MorteGaviao>(gaviao).preso = ataque;
        var detector = Add<DetectorGaviao>(Child(gaviao, "Detector"));
        (detector.gaviao, detector.player, detector.missil, detector.animator) = (voo, jeff.transform, gaviao.transform, animator);
        detector.audioParar = Add<AudioSource>(detector.gameObject);
        detector.audioAvancar = Add<AudioSource>(detector.gameObject);
        return gaviao;
    }

    [Fact]
    public void TheSpawnerOnceEnabledKeepsOneHawkAtATimeAtTheLeftOrRightStartAndHandsItThePlayer()
    {
        Random.InitState(5);
        var spawner = Add<GaviaoSpawner>("GaviaoSpawner");
        spawner.gaviao = HawkPrefab(true);
        spawner.player = jeff.transform;
        // A prefab holds no scene object: the spawner hands the player to each hawk.
        var preso = spawner.gaviao.GetComponentInChildren<ataqueGaviao>();
        (spawner.gaviao.GetComponent<Gaviao>().player, spawner.gaviao.GetComponentInChildren<DetectorGaviao>().player) = (null, null);
        (preso.movimentoPlayer, preso.jeff) = (null, null);
        spawner.transform.position = new Vector3(0, 30, 0);
        // Disabled, it spawns nothing over 13 s; once enabled, nothing by 9.9 s, then a hawk
        // within 110 frames, at x 10 or -10 and within 3 of the spawner's y of 30.
        spawner.enabled = false;
        Host.Run(13);
        Assert.Null(GameObject.Find("Gaviao(Clone)"));

        spawner.enabled = true;
        Host.Run(9.9f);
        Assert.Null(GameObject.Find("Gaviao(Clone)"));
        for (int i = 0; i < 110 && Object.FindObjectOfType<Gaviao>() == null; i++)
        {
            Host.Frame();
        }
        Gaviao gaviao = Object.FindObjectOfType<Gaviao>();
        Assert.Equal(10, Mathf.Abs(gaviao.transform.position.x));
        Assert.InRange(gaviao.transform.position.y, 27, 33);
        // The clone's detector refers to the clone's own transform, not the prefab's.
        Assert.Same(gaviao.transform, Object.FindObjectOfType<DetectorGaviao>().missil);
        float x = gaviao.transform.position.x;
        Host.Frame();
        Assert.NotEqual(x, gaviao.transform.position.x);
        Host.Run(12);
        Assert.Single(Object.FindObjectsOfType<Gaviao>());

        Object.Destroy(gaviao.gameObject);
        Host.Run(12.1f);
        gaviao = Assert.Single(Object.FindObjectsOfType<Gaviao>());
        // On the respawned hawk the detector stops it (direction 0), and the grab, found on the
        // child, disables the player and sets pego once the player is at the hawk.
        Enter(gaviao.gameObject.GetComponentInChildren<DetectorGaviao>(), jeff);
        Assert.Equal(0, gaviao.movimentoDirecao);
        Enter(gaviao.gameObject.GetComponentInChildren<ataqueGaviao>(), jeff);
        Assert.False(jeff.enabled);
        jeff.transform.position = gaviao.transform.position;
        Host.Frame();
        Assert.True(jeff.GetComponent<Animator>().GetBool("pego"));
    }

    Gaviao Hawk(float x)
    {
        // One frame runs before the hawk is returned, after which its direction already points
        // toward the player.
        Gaviao gaviao = Object.Instantiate(HawkPrefab(), new Vector3(x, 4, 0), Quaternion.identity).GetComponent<Gaviao>();
        Host.Frame();
        return gaviao;
    }

    [Fact]
    public void TheHawkFliesTowardThePlayerTurnsAtItsLimitsAndGoesOnAWallOrFarBelow()
    {
        Gaviao gaviao = Hawk(-10);
        Assert.Equal(1, gaviao.movimentoDirecao);
        // Starting from x -10 heading right, it has turned by 2.4 s: direction -1, facing left
        // with x scale -1.
        Host.Run(2.4f);
        Assert.Equal(-1, gaviao.movimentoDirecao);
        Assert.False(gaviao.isFacingRight);
        Assert.Equal(-1, gaviao.transform.localScale.x);
        Host.Run(1);
        Assert.True(gaviao.transform.position.x < 11);

        // A wall collider destroys the hawk at once, and so, within a frame, does a player 8 above
        // the hawk's y of 4.
        BoxCollider2D parede = Ground("parede");
        Collide(gaviao, parede);
        Assert.False(gaviao);

        gaviao = Hawk(10);
        Assert.Equal(-1, gaviao.movimentoDirecao);
        jeff.transform.position = new Vector3(0, 12, 0);
        Host.Frame();
        Assert.False(gaviao);
    }

    [Fact]
    public void TouchedTheHawkStopsAimsAndDivesAlongThatLine()
    {
        Gaviao gaviao = Hawk(-6);
        jeff.transform.position = new Vector3(-3, 0, 0);
        DetectorGaviao detector = gaviao.GetComponentInParent<Gaviao>().transform.Find("Detector").GetComponent<DetectorGaviao>();
        Assert.Same(gaviao, detector.gaviao);
        Enter(detector, jeff);
        // The aim is fixed where the hawk stops: with the hawk near (-6, 4) and the player at (-3,
        // 0) the gap is about (3, -4), so the aim is about (0.6, -0.8).
        Vector3 parado = gaviao.transform.position;
        Vector3 mira = (jeff.transform.position - parado).normalized;
        Host.Run(1.7f);
        Assert.Equal(parado, gaviao.transform.position);

        // The player moves away before the dive, yet the dive follows the old aim to three
        // decimals.
        jeff.transform.position = new Vector3(5, 5, 0);
        Host.Run(0.2f);
        Vector3 mergulho = (gaviao.transform.position - parado).normalized;
        Assert.Equal(mira.x, mergulho.x, 3);
        Assert.Equal(mira.y, mergulho.y, 3);
        Assert.True(detector.animator.GetBool("gaviao_ataque"));
    }

    [Fact]
    public void TheGrabHoldsThePlayerUntilSpaceAfterEightTenthsOrEndsTheRun()
    {
        Gaviao gaviao = Hawk(0);
        var ataque = gaviao.GetComponent<ataqueGaviao>();
        // Speed 0 keeps the hawk still, so the held player's position comes from the grab alone.
        gaviao.velocidade = 0;
        jeff.transform.position = new Vector3(0, 0, 0);
        Enter(ataque, jeff);
        Assert.False(jeff.enabled);
        Host.Frame();
        Assert.Equal(0.06f, jeff.transform.position.y, 3);
        // Space at 0.5 s into the hold does not free the player; Space at 0.8 s does, and a grab
        // tried straight after is refused.
        Host.Run(0.5f);
        Host.Frame(KeyCode.Space);
        Assert.True(ataque.preso);

        Host.Run(0.3f);
        Host.Frame(KeyCode.Space);
        Assert.False(ataque.preso);
        Assert.True(jeff.enabled);
        Enter(ataque, jeff);
        Assert.False(ataque.preso);
        Host.Run(5);
        // No scene is asked after the release; a second later a grab works again, and a limite
        // collider hit while holding ends the run.
        Assert.Null(AskedScene);

        Host.Run(1);
        Enter(ataque, jeff);
        BoxCollider2D limite = Ground("limite");
        Collide(gaviao, limite);
        Assert.Equal("GameOver", AskedScene);
    }

    [Fact]
    public void APlayerStillHeldAfterTheTimeGetsGameOverTwo()
    {
        var ataque = Hawk(0).GetComponent<ataqueGaviao>();
        Enter(ataque, jeff);
        // Held with no Space, nothing happens by 2.9 s; by 3.1 s code 2 is saved and the scene is
        // asked for.
        Host.Run(2.9f);
        Assert.Null(AskedScene);
        Host.Run(0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("GameOver"));
        Assert.Equal("GameOver", AskedScene);
    }
}
