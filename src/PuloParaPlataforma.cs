using UnityEngine;

/// <summary>
/// Switches the parent's Puma speed while the player is inside this trigger and launches the parent
/// body toward the nearest platform reported by the detector.
/// </summary>
public class PuloParaPlataforma : MonoBehaviour
{
    public Puma Movimento;
    public bool pararDePerseguir;
   
    [SerializeField] private DetectorDePlataformaPuma pulo;

    private Rigidbody2D rb;
   
    
    public float ForcaDoPulo;
   
    
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInParent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
       if (other.CompareTag("Player"))
        {
            // Entering resets the flag and raises speed to 2; leaving sets it again and drops
            // speed back to 1.
            pararDePerseguir = false;
            
            if (Movimento != null)
            {
                Movimento.moveSpeed = 2f;
            }
        }   
    }
    
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            pararDePerseguir = true;
        
            if (Movimento != null)
            {
                Movimento.moveSpeed = 1f;
            }
        }
    }
   
    
    
    

    
    public void PularPlataforma()
    {
        // The vector points from this object to the platform, so the impulse scales with distance
        // and pushes toward it.
        Vector3 dir = pulo.plataformaMaisProxima.position - transform.position;
        
        // Vertical velocity is zeroed first so the impulse is not added to an ongoing fall or
        // rise.
        rb.velocity = new Vector2(rb.velocity.x, 0f);
        rb.AddForce(new Vector2(dir.x * ForcaDoPulo, dir.y * ForcaDoPulo), ForceMode2D.Impulse);

        // This overwrites the horizontal part of the impulse with the platform's offset times the
        // chase speed; only the vertical push survives.
        rb.velocity = new Vector2(dir.x * Movimento.moveSpeed,rb.velocity.y);
    }
    
    
    
    
   
}
