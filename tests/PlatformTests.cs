/*
 * Checks the three climbing spawners, the timed two-sided generator, the destroyer point, the
 * track and the swaying breakable platform. Each platform is a prefab whose only part is a
 * BoxCollider2D, and the tests count spawned clones with FindObjectsOfType<BoxCollider2D>. Fixed
 * seeds for UnityEngine.Random make the random gaps and choices repeat from run to run. Run
 * advances time so spawn intervals and the hide and return delays can be checked against their
 * limits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class PlatformTests : GameTest
{
    /// <summary>
    /// Builds a platform prefab whose collider is width wide and 1 high. The spawners are expected
    /// to space platforms by that size.
    /// </summary>
    static GameObject Platform(string name, float width)
    {
        GameObject prefab = Prefab(name);
        Add<BoxCollider2D>(prefab).size = new Vector2(width, 1);
        return prefab;
    }

    [Theory]
    [InlineData(nameof(geraPlataformas), -4f, 4f)]
    [InlineData(nameof(PlataformaDireita), 4.7f, 8f)]
    [InlineData(nameof(PlataformaEsquerda), -6.5f, -2.6f)]
    public void SpawnersClimbByWidthPlusGapAndKeepEachPlatformApartFromTheLast(string spawner, float minX, float maxX)
    {
        Random.InitState(7);
        var topo = new GameObject("Gerador");
        topo.transform.position = new Vector3(0, 40, 0);
        GameObject[] prefabs = { Platform("Plataforma", 3) };
        var limite = new GameObject("Limite").transform;
        var marcador = new GameObject("Marcador");
        // The three spawners take the same settings under different field names. Each branch sets
        // the generator point, the prefabs, the limit, a vertical gap of 1 to 2 and a minimum
        // horizontal gap of 2.
        if (spawner == nameof(geraPlataformas))
        {
            var gera = Add<geraPlataformas>(marcador);
            (gera.pontoGeradorPlataforma, gera.plataformasPrefabs, gera.pontoLimiteDireito) = (topo.transform, prefabs, limite);
            (gera.distanciaMinimaVertical, gera.distanciaMaximaVertical, gera.distanciaMinimaHorizontal) = (1, 2, 2);
        }
        else if (spawner == nameof(PlataformaDireita))
        {
            var direita = Add<PlataformaDireita>(marcador);
            (direita.geradorPlataforma, direita.asPlataformas, direita.maxLarguraPonto) = (topo.transform, prefabs, limite);
            (direita.distanciaMin, direita.distanciaMax, direita.distanciaX) = (1, 2, 2);
        }
        else
        {
            var esquerda = Add<PlataformaEsquerda>(marcador);
            (esquerda.pontoGeradorPlataformas, esquerda.plataformasPrefabs, esquerda.limiteDireitoPlataforma) = (topo.transform, prefabs, limite);
            (esquerda.distanciaMinimaEntrePlataformas, esquerda.distanciaMaximaEntrePlataformas, esquerda.distanciaMinimaHorizontal) = (1, 2, 2);
        }

        // One second of spawning must reach the generator at y 40. Each step climbs at most 5 from
        // the origin, so 40 / 5 means at least 8 platforms.
        Host.Run(1);
        Vector3[] placed = Object.FindObjectsOfType<BoxCollider2D>().Select(p => p.transform.position).ToArray();
        Assert.True(placed.Length >= 8);
        Assert.InRange(marcador.transform.position.y, 40, 45);
        // The found array is treated as spawn order, and the marker is expected to sit on the last
        // platform placed.
        Assert.Equal(marcador.transform.position, placed.Last());
        Vector3 last = Vector3.zero;
        foreach (Vector3 p in placed)
        {
            // Each climb is the collider size 3 plus a vertical gap of 1 to 2, so 4 to 5. The
            // first climb is measured from the origin.
            Assert.InRange(p.y - last.y, 4, 5);
            // x may spill up to 2 past the spawner's own range on either side.
            Assert.InRange(p.x, minX - 2, maxX + 2);
            // Neighbouring platforms differ in x by at least the minimum horizontal gap of 2, with
            // 1e-4 allowed for float error.
            Assert.True(Math.Abs(p.x - last.x) >= 2 - 1e-4);
            last = p;
        }
        if (spawner == nameof(geraPlataformas))
        {
            Assert.Equal(last, marcador.GetComponent<geraPlataformas>().GetUltimaPosicaoPlataforma());
        }
    }

    [Fact]
    public void GerarPlataformaPlacesOneOnEachSideEveryTwoToFourSecondsAndSkipsCrowdedSpots()
    {
        Random.InitState(3);
        var gerar = Add<GerarPlataforma>("Gerar");
        gerar.plataformasDireita = new[] { Platform("Direita", 2) };
        gerar.plataformasEsquerda = new[] { Platform("Esquerda", 2) };
        gerar.geradorPlataformaDireita = new GameObject("GeradorDireita").transform;
        gerar.geradorPlataformaDireita.position = new Vector3(5, 10, 0);
        gerar.geradorPlataformaEsquerda = new GameObject("GeradorEsquerda").transform;
        gerar.geradorPlataformaEsquerda.position = new Vector3(-5, 10, 0);
        gerar.distanciaX = 2;

        // Nothing spawns in the first 1.9 s. By 4.1 s one clone stands on each side, pushed
        // outward by 0 to 2 from its generator at the same height.
        Host.Run(1.9f);
        Assert.Empty(Object.FindObjectsOfType<BoxCollider2D>());
        Host.Run(2.2f);
        Vector3 direita = GameObject.Find("Direita(Clone)").transform.position;
        Vector3 esquerda = GameObject.Find("Esquerda(Clone)").transform.position;
        Assert.InRange(direita.x, 5, 7);
        Assert.InRange(esquerda.x, -7, -5);
        Assert.Equal(10, direita.y);

        // Twenty more seconds pass several more spawn times, yet only two colliders remain, so
        // spots already taken are skipped.
        Host.Run(20);
        Assert.Equal(2, Object.FindObjectsOfType<BoxCollider2D>().Length);
    }

    [Fact]
    public void APlatformBelowTheDestroyerPointIsRemovedAndTheTrackJumpsUp()
    {
        var ponto = new GameObject("PontoDestruidor");
        var plataforma = Add<DestruindoPlataforma>("Plataforma");
        plataforma.transform.position = new Vector3(0, 1, 0);
        // A platform above the point survives the frame. Once the point is moved to y 2, above the
        // platform, the next frame destroys it and the Unity null check on the component turns
        // false.
        Host.Frame();
        Assert.True(plataforma);
        ponto.transform.position = new Vector3(0, 2, 0);
        Host.Frame();
        Assert.False(plataforma);

        var trilho = Add<Track>("Track");
        trilho.transform.position = new Vector3(3, 10, 2);
        Enter(trilho, Player());
        Assert.Equal(new Vector3(0, 58, 0), trilho.transform.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnePlatformInThreeSwaysHidesAndComesBack(bool breakable)
    {
        // Finds the first seed whose first Random.Range(0, 3) matches the case: 1 of the 3 values,
        // the value 1, means a breakable platform.
        int seed = Enumerable.Range(0, 100).First(s =>
        {
            Random.InitState(s);
            return Random.Range(0, 3) == 1 == breakable;
        });
        Random.InitState(seed);
        var quebra = Add<plataformaDestroy>("Quebra");
        var som = Add<AudioSource>(quebra.gameObject);
        som.clip = Clip(1);
        quebra.plataforma = Child(quebra.gameObject, "Plataforma");
        Host.Frame();

        // After Enter, a breakable platform has moved off x 0 by 1 s. By 3.1 s its child is hidden
        // and the break sound plays, and by 8.1 s the child is back. A steady platform never moves
        // or hides.
        Enter(quebra, Player());
        Host.Run(1);
        Assert.Equal(breakable, quebra.transform.position.x != 0);
        Host.Run(2.1f);
        Assert.Equal(!breakable, quebra.plataforma.activeSelf);
        Assert.Equal(breakable, som.isPlaying);
        Host.Run(5);
        Assert.True(quebra.plataforma.activeSelf);
    }
}
