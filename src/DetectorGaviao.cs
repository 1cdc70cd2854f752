/*
 * Drives a hawk's dive at the player. Entering this trigger aims the hawk transform at the
 * player's current position and sets the Gaviao's movimentoDirecao to 0. After 1.8 seconds it sets
 * pegou, and from then on FixedUpdate moves the hawk in a straight line along that captured
 * direction. Because the direction is taken only at entry, the dive does not follow the player
 * afterward. FixedUpdate also calls the Gaviao's flip check every physics step, and the warning
 * sound plays at most once every 5 seconds.
 */
using System.Collections;
using UnityEngine;

public class DetectorGaviao : MonoBehaviour
{
    public Gaviao gaviao;
    public float rotateSpeed = 3f;
    /// <summary>
    /// Dive speed, in units per second along direcao.
    /// </summary>
    public float voante = 3f;
    public Transform player;
    public Transform missil;
    private Vector3 direcao;

    public bool pegou = false;

    public Animator animator;
    public AudioSource audioParar;
    public AudioSource audioAvancar;
    /// <summary>
    /// Starting at -2 means the first entry plays the sound only once Time.time reaches 3; an entry
    /// at time 1 fails the check 1 &gt;= 3.
    /// </summary>
    private float ultimoAudioParar = -2f;  

    private void FixedUpdate()
    {
        Movimenta();
        gaviao.FlipDirectionIfNeeded();
    }
    private void Movimenta()
    {
        if (pegou)
        {
            // Moves by direction times speed times step on each physics tick; with voante 3 and a
            // 0.02 s step that is 0.06 units per tick.
            missil.position += direcao * voante * Time.fixedDeltaTime;
            animator.SetBool("gaviao_ataque",true);
            animator.SetBool("normal",false);
        }
    }

    private void angulo()
    {
        direcao = (player.position - missil.position).normalized;
        
        // When the player is to the left, the angle is turned by 180 and the X scale made
        // negative, so the sprite is mirrored rather than drawn upside down; a target straight
        // left gives 180 + 180 = 360, no visible rotation, with a flipped sprite.
        if (player.position.x < missil.position.x)
        {
            float angulo = Mathf.Atan2(direcao.y, direcao.x) * Mathf.Rad2Deg;
            missil.rotation = Quaternion.AngleAxis(angulo + 180, Vector3.forward);
            missil.localScale = new Vector3(-Mathf.Abs(missil.localScale.x), missil.localScale.y, missil.localScale.z);
        }
        else
        {
            float angulo = Mathf.Atan2(direcao.y, direcao.x) * Mathf.Rad2Deg;
            missil.rotation = Quaternion.AngleAxis(angulo , Vector3.forward);
            missil.localScale = new Vector3(Mathf.Abs(missil.localScale.x), missil.localScale.y, missil.localScale.z);
        }
    }
    private IEnumerator PararUmSegundo()
    {
        gaviao.movimentoDirecao = 0f;
        // Nothing in this class sets pegou back to false, so once this wait ends the hawk keeps
        // diving.
        yield return new WaitForSeconds(1.8f);
        pegou = true;
        audioAvancar.Play();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (Time.time >= ultimoAudioParar + 5f)
            {
                audioParar.Play();
                ultimoAudioParar = Time.time;
            }
            angulo();
            // Each entry starts its own coroutine: a re-entry re-aims direcao at once and sets
            // pegou again after its own delay.
            StartCoroutine(PararUmSegundo());
        }
    }
    
}
