using UnityEngine;

/// <summary>
/// Scrolls a sprite along X without end and keeps it level with the player on Y.
/// </summary>
public class ParallaxMontanha : MonoBehaviour
{

    public float moveSpeed; // Velocidade do movimento no eixo X
    private float singleTextureWidth; // Larguda de uma textura
    public bool scrollLeft; // Direção do movimento
    public float offsetY; // Deslocamento no eixo Y
    public Transform player; // Referência ao personagem

    private Vector3 startPosition; // Posição inicial do parallax

    void Start()
    {
        // Define a posição inicial do parallax
        startPosition = transform.position;

        // Calcula a largura da textura no mundo
        SetupTexture();

        // Inverte a direção do movimento se scrollLeft for verdadeiro
        if (scrollLeft)
        {
            // moveSpeed is negated once, so a positive speed with scrollLeft moves toward negative
            // X.
            moveSpeed = -moveSpeed;
        }
    }

    private void SetupTexture()
    {
        // Obtém o componente SpriteRenderer e calcula a largura de uma única textura
        Sprite sprite = GetComponent<SpriteRenderer>().sprite;
        // One texture's width in world units is pixel width divided by pixels per unit, times the
        // X scale. For example, 1024 px at 100 PPU with scale 2 gives 20.48. This uses the whole
        // texture width, not the sprite rect.
        singleTextureWidth = sprite.texture.width / sprite.pixelsPerUnit * transform.localScale.x;
    }

    private void ScrollX()
    {
        // Move o parallax no eixo X de forma contínua
        float movement = moveSpeed * Time.deltaTime;
        transform.position += new Vector3(movement, 0, 0);
    }

    private void FollowPlayerY()
    {
        // Faz o parallax seguir o jogador apenas no eixo Y, com deslocamento opcional
        transform.position = new Vector3(transform.position.x, player.position.y + offsetY, transform.position.z);
    }

    private void CheckReset()
    {
        // Reseta a posição X do parallax se ele se deslocar uma textura inteira
        if (Mathf.Abs(transform.position.x - startPosition.x) >= singleTextureWidth)
        {
            // The snap back by one full width looks seamless only if the image tiles horizontally.
            // Abs makes it work in both scroll directions.
            transform.position = new Vector3(startPosition.x, transform.position.y, transform.position.z);
        }
    }

    void Update()
    {
        // Atualiza a posição a cada frame
        ScrollX();
        // Y is set before the reset check, and the reset keeps that Y.
        FollowPlayerY();
        CheckReset();
    }
}
