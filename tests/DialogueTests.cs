/*
 * Checks the dialogue characters, the hint boxes and the flag-reset stone by building each as the
 * scene would and driving it with Host frames, simulated keys and trigger messages. Character
 * wires one shared panel and line text into both dialogues of an NPC, so the assertions read the
 * same panel whichever dialogue runs. Progress lives in PlayerPrefs: finishing a first dialogue
 * sets its character's flag to 1, and the switcher then swaps the first dialogue for the repeat
 * one.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
    static readonly string[] Flags = { "Doggo", "Bam", "Cron", "Kitty", "Bill" };
    readonly movimentoPlayer jeff = Player();
    readonly GameObject painel = new GameObject("PainelDialogo");
    readonly TextMeshProUGUI fala = Text("Fala");
    GameObject aviso;

    /// <summary>
    /// Reflection stands in for AddComponent&lt;T&gt;, since the Theory rows pass component types
    /// as Type values known only at run time.
    /// </summary>
    static Component AddComponent(GameObject gameObject, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
    }

    // A character as the scene holds it: both dialogues on one object with a sound, the switcher,
    // and the "E" prompt as the child TextoDeAviso, given to the switchers that have a field for it.
    (Behaviour, Behaviour) Character(Type first, Type repeat, Type switcher)
    {
        var npc = new GameObject("Npc");
        Add<AudioSource>(npc);
        aviso = Child(npc, "TextoDeAviso", false);
        var dialogues = (AddComponent(npc, first), AddComponent(npc, repeat));
        // The first dialogue gets two lines and the repeat one a single line, so two Space presses
        // finish the first and one finishes the repeat; the tests count presses by this.
        foreach ((Component dialogue, string[] lines) in new[] { (dialogues.Item1, new[] { "Oi", "Tchau" }), (dialogues.Item2, new[] { "De novo" }) })
        {
            Set(dialogue, "dialoguePanel", painel);
            Set(dialogue, "dialogueText", fala);
            Set(dialogue, "dialogueLines", lines);
            Set(dialogue, "playerController", jeff);
            Set(dialogue, "playerRigidbody", jeff.GetComponent<Rigidbody2D>());
        }
        Component chooser = AddComponent(npc, switcher);
        // Set walks up the base types and throws once it runs past the last one, so the prompt
        // goes only to switcher types where the field is found here.
        if (switcher.GetField("textoDeInteracao", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
        {
            Set(chooser, "textoDeInteracao", aviso);
        }
        return ((Behaviour)dialogues.Item1, (Behaviour)dialogues.Item2);
    }

    /// <summary>
    /// A keyless frame goes before the keyed one, so two calls in a row give the dialogue two
    /// separate key frames instead of back-to-back frames with the key.
    /// </summary>
    void Press(KeyCode key)
    {
        Host.Frame();
        Host.Frame(key);
    }

    [Fact]
    public void BamsFirstDialogueRunsLineByLineThenTheRepeatOneTakesOver()
    {
        var (first, repeat) = Character(typeof(BamDialogo), typeof(BamAviso), typeof(JaFalouComBam));
        var corpo = jeff.GetComponent<Rigidbody2D>();
        Host.Frame();
        Enter(first, jeff);
        Press(KeyCode.E);
        Assert.True(painel.activeSelf);
        Assert.Equal("Oi", fala.text);
        Assert.False(jeff.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, corpo.constraints);

        Press(KeyCode.Space);
        Assert.Equal("Tchau", fala.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Bam"));
        // Only this last Space changes state: the player and body are released, with rotation
        // still frozen, the Bam flag goes from 0 to 1, and the switcher swaps the dialogues and
        // shows the prompt.
        Press(KeyCode.Space);
        Assert.False(painel.activeSelf);
        Assert.True(jeff.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, corpo.constraints);
        Assert.Equal(1, PlayerPrefs.GetInt("Bam"));
        Assert.False(first.enabled);
        Assert.True(repeat.enabled);
        Assert.True(aviso.activeSelf);

        // No new trigger entry comes before E, yet the repeat dialogue answers; closing it keeps
        // the flag at 1 and the repeat dialogue enabled.
        Press(KeyCode.E);
        Assert.Equal("De novo", fala.text);
        Press(KeyCode.Space);
        Assert.False(painel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Bam"));
        Assert.True(repeat.enabled);
    }

    /// <summary>
    /// Columns: first dialogue, repeat dialogue, switcher, whether entering opens the panel without
    /// E, the body constraints while talking, the flag key, and whether the prompt shows
    /// afterwards. Doggo appears with two switchers that must behave alike.
    /// </summary>
    public static TheoryData<Type, Type, Type, bool, RigidbodyConstraints2D, string, bool> Characters => new TheoryData<Type, Type, Type, bool, RigidbodyConstraints2D, string, bool>
    {
        { typeof(DialogoDoDoggo), typeof(DoggoAviso), typeof(JaConverseiComDoggo), true, RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY, "Doggo", true },
        { typeof(DialogoDoDoggo), typeof(DoggoAviso), typeof(JaConversei), true, RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY, "Doggo", true },
        { typeof(BamDialogo), typeof(BamAviso), typeof(JaFalouComBam), false, RigidbodyConstraints2D.FreezeAll, "Bam", true },
        { typeof(CronDialogos), typeof(CronAviso), typeof(JaFaleiComCron), false, RigidbodyConstraints2D.FreezeAll, "Cron", true },
        { typeof(KittyDialago), typeof(KittyAviso), typeof(JaFalouComKitty), false, RigidbodyConstraints2D.FreezeAll, "Kitty", false },
        { typeof(dialogoBill), typeof(AvisoBill), typeof(JaFaleiBill), false, RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY, "Bill", false },
    };

    [Theory]
    [MemberData(nameof(Characters))]
    public void CharactersDifferInHowTheyOpenFreezeFlagAndPrompt(Type firstType, Type repeatType, Type switcher, bool onContact, RigidbodyConstraints2D frozen, string flag, bool prompt)
    {
        var (first, repeat) = Character(firstType, repeatType, switcher);
        Host.Frame();
        Enter(first, jeff);
        Assert.Equal(onContact, painel.activeSelf);
        Press(KeyCode.E);
        Assert.True(painel.activeSelf);
        Assert.Equal(frozen, jeff.GetComponent<Rigidbody2D>().constraints);

        // Q closes the first dialogue early: the player is freed, but the flag stays 0 and the
        // first dialogue stays enabled.
        Press(KeyCode.Q);
        Assert.False(painel.activeSelf);
        Assert.True(jeff.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt(flag));
        Assert.True(first.enabled);

        if (onContact)
        {
            Enter(first, jeff);
        }
        Press(KeyCode.E);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal(1, PlayerPrefs.GetInt(flag));
        Assert.True(repeat.enabled);
        Assert.Equal(prompt, aviso.activeSelf);

        // With all five flags at 1, closing the repeat dialogue leaves every flag at 1, except for
        // Bill, where closing it is expected to set all five back to 0.
        foreach (string other in Flags)
        {
            PlayerPrefs.SetInt(other, 1);
        }
        Press(KeyCode.E);
        Assert.Equal("De novo", fala.text);
        Press(KeyCode.Space);
        Assert.False(painel.activeSelf);
        foreach (string other in Flags)
        {
            Assert.Equal(flag == "Bill" ? 0 : 1, PlayerPrefs.GetInt(other));
        }
    }

    [Fact]
    public void TheResetStoneSetsTheFiveFlagsBackSoTheFirstDialoguesReturn()
    {
        var (first, _) = Character(typeof(KittyDialago), typeof(KittyAviso), typeof(JaFalouComKitty));
        foreach (string flag in Flags)
        {
            PlayerPrefs.SetInt(flag, 1);
        }
        // With every flag at 1, pressing E before touching the stone changes nothing, and the
        // Kitty switcher has already turned the first dialogue off.
        var pedra = Add<ZerarPlayerPrefs>("Zerar");
        Press(KeyCode.E);
        Assert.Equal(1, PlayerPrefs.GetInt("Bill"));
        Assert.False(first.enabled);

        Enter(pedra, jeff);
        Press(KeyCode.E);
        foreach (string flag in Flags)
        {
            Assert.Equal(0, PlayerPrefs.GetInt(flag));
        }
        // One frame after the stone clears the flags is enough for the switcher to enable the
        // first dialogue again.
        Host.Frame();
        Assert.True(first.enabled);
    }

    [Theory]
    [InlineData(typeof(CaixaDeTexto))]
    [InlineData(typeof(AparecerTorturial))]
    public void HintsTypeTheMessageInAndEraseItLetterByLetter(Type hint)
    {
        Component caixa = AddComponent(new GameObject("Dica"), hint);
        TextMeshProUGUI texto = Text("TextoDica");
        Set(caixa, "messageText", texto);
        Set(caixa, "message", "abc");
        Set(caixa, "typingSpeed", 0.1f);
        Host.Frame();
        Assert.False(texto.gameObject.activeSelf);

        Enter(caixa, jeff);
        Assert.True(texto.gameObject.activeSelf);
        Assert.Equal("a", texto.text);
        Host.Run(0.1f);
        Assert.Equal("ab", texto.text);
        Host.Run(0.1f);
        Assert.Equal("abc", texto.text);

        // At 0.1 s a letter the text runs a, ab, abc on entry; leaving removes one letter at once
        // and one per 0.1 s after that, and the emptied text stays active until one further step
        // hides it.
        Exit(caixa, jeff);
        Assert.Equal("ab", texto.text);
        Host.Run(0.2f);
        Assert.Equal("", texto.text);
        Assert.True(texto.gameObject.activeSelf);
        Host.Run(0.1f);
        Assert.False(texto.gameObject.activeSelf);
    }

    [Fact]
    public void TheTutorialHintStaysAwayOnceDoggoHasTalked()
    {
        var dica = Add<AparecerTorturial>("Dica");
        dica.messageText = Text("TextoDica");
        dica.message = "abc";
        Host.Frame();
        // The Doggo flag is set only after the first frame, so the hint is expected to read it
        // after startup, at the time of the entry.
        PlayerPrefs.SetInt("Doggo", 1);
        Enter(dica, jeff);
        Host.Run(0.5f);
        Assert.False(dica.messageText.gameObject.activeSelf);
        Assert.Equal("", dica.messageText.text);
    }
}
