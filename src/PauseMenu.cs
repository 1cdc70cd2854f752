using UnityEngine;

/// <summary>
/// Pause switched on and off through enabled by TelaMenu, SpawnPoint, abrirPainel and voltarNormal.
/// While enabled, Escape shows the panel and stops the time; Escape again hides it and resumes.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public GameObject painel; // Canvas "Paineis", com o painel "Slider" lido pelo ControleDeAudio

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool pausado = !painel.activeSelf;
            painel.SetActive(pausado);
            Time.timeScale = pausado ? 0 : 1;
        }
    }
}
