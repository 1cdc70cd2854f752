using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in has one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with no saved preferences and a fresh data folder, and builds
/// the objects its scene would hold.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose()
    {
        Directory.Delete(Application.dataPath, true);
    }

    protected static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static T Add<T>(GameObject gameObject) where T : Component, new()
    {
        return gameObject.AddComponent<T>();
    }

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// An object kept under an inactive parent, as a prefab is, so it never runs itself.
    /// </summary>
    protected static GameObject Prefab(string name)
    {
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        return Child(prefabs, name);
    }

    protected static TextMeshProUGUI Text(string name)
    {
        return Add<TextMeshProUGUI>(name);
    }

    protected static AudioClip Clip(float seconds)
    {
        return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// The player "Jeff" as the scene holds it: tag Player, body, animator, sound, collider and
    /// movimentoPlayer with eight short clips.
    /// </summary>
    protected static movimentoPlayer Player()
    {
        var jeff = new GameObject("Jeff") { tag = "Player" };
        Add<Rigidbody2D>(jeff);
        Add<Animator>(jeff);
        Add<AudioSource>(jeff);
        Add<BoxCollider2D>(jeff);
        var movimento = Add<movimentoPlayer>(jeff);
        movimento.velocidade = 5;
        movimento.ForcaDoPulo = 8;
        movimento.sons = new AudioClip[8];
        for (int i = 0; i < 8; i++)
        {
            movimento.sons[i] = Clip(0.1f);
        }
        return movimento;
    }

    /// <summary>
    /// A tagged collider, such as ground, snow or a wall, on layer 8 (the platforms' layer).
    /// </summary>
    protected static BoxCollider2D Ground(string tag, float x = 0, float y = 0)
    {
        var chao = Add<BoxCollider2D>("Chao");
        chao.gameObject.tag = tag;
        chao.gameObject.layer = 8;
        chao.transform.position = new Vector3(x, y, 0);
        return chao;
    }

    protected static void Enter(Component target, Component other)
    {
        target.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    protected static void Exit(Component target, Component other)
    {
        target.gameObject.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>());
    }

    protected static void Collide(Component target, Component other)
    {
        target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other.GetComponent<Collider2D>()));
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the scene does.
    /// </summary>
    protected static void Set(object target, string field, object value)
    {
        Type type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
        {
            type = type.BaseType;
        }
        type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static string AskedScene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
