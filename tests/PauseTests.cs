/*
 * Checks that Escape shows the pause panel and sets Time.timeScale to 0, that the next Escape
 * hides it and restores 1, and that a disabled PauseMenu ignores the key.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void EscapePausesAndResumesOnlyWhileEnabled()
    {
        var painel = new GameObject("Paineis");
        painel.SetActive(false);
        var pause = Add<PauseMenu>("Pause");
        pause.painel = painel;

        Host.Frame(KeyCode.Escape);
        Assert.True(painel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Host.Frame();
        Host.Frame(KeyCode.Escape);
        Assert.False(painel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        pause.enabled = false;
        Host.Frame();
        Host.Frame(KeyCode.Escape);
        Assert.False(painel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
