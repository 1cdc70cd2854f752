/*
 * Saves and restores a checkpoint through PlayerPrefs. Entering its trigger stores this object's
 * position and sets "porta" to 1, and leaving sets "porta" back to 0 while keeping the
 * coordinates. On start, LoadPosition uses saved coordinates only when "porta" is 1; otherwise it
 * uses the fixed start point and shows telaInicio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPoint : MonoBehaviour
{
    public Transform player;
    public GameObject telaInicio;
    public GameObject fadeOut;
    public GameObject playerPoint;
    public PauseMenu pause;
    void Start()
    {
        // With neither key saved, Start does nothing and the scene keeps its layout as built.
        if (PlayerPrefs.HasKey("PosX") || PlayerPrefs.HasKey("PosY"))
        {
            LoadPosition();
        }



    }


    void Update()
    {

        // Find runs every frame and returns only active objects; when "Jeff" is missing, player
        // keeps its last value.
        GameObject jeff = GameObject.Find("Jeff");
        if (jeff != null)
        {
            player = jeff.transform;

        }


    }


    public void LoadPosition()
    {



        if (PlayerPrefs.GetInt("porta") == 1)
        {

            player.position = new Vector2(PlayerPrefs.GetFloat("PosX"), PlayerPrefs.GetFloat("PosY"));
            telaInicio.SetActive(false);
            fadeOut.SetActive(true);
            playerPoint.SetActive(true);

            pause.enabled = true;







        }
        else
        {
            player.position = new Vector2(-5.22f, -3.68f);
            telaInicio.SetActive(true);
            fadeOut.SetActive(false);


        }









    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            float x = this.transform.position.x;
            float y = this.transform.position.y;
            PlayerPrefs.SetInt("porta", 1);
            PlayerPrefs.SetFloat("PosX", x);
            PlayerPrefs.SetFloat("PosY", y);
            PlayerPrefs.Save();
            Debug.Log("entrou");
        }


    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            PlayerPrefs.SetInt("porta", 0);
            PlayerPrefs.Save();
            Debug.Log("Saiu");
        }
    }



}
