/*
 * Steps the player, tower player, camera and parallax scripts through frames with held keys, then
 * checks velocities, animator flags, chosen audio clips and positions. Between frames the
 * rigidbody velocity is set by hand to put the player in the air. Collide with a named ground
 * makes it land, so jump counts and landing sounds can be seen without physics. Run advances time
 * for the landing delay and for camera and parallax motion.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    [Fact]
    public void PlayerWalksAndJumpsOnceMoreInTheAirUntilItLands()
    {
        movimentoPlayer jeff = Player();
        var corpo = jeff.GetComponent<Rigidbody2D>();
        var animator = jeff.GetComponent<Animator>();
        var som = jeff.GetComponent<AudioSource>();

        Host.Frame(KeyCode.D);
        Assert.Equal(5, corpo.velocity.x);
        Assert.True(animator.GetBool("Direita"));
        Host.Frame(KeyCode.A);
        Assert.Equal(-5, corpo.velocity.x);
        Assert.False(animator.GetBool("Direita"));

        // The first Space counts as a ground jump: y becomes 8 and the jump clip sons[0] starts
        // playing.
        Host.Frame(KeyCode.Space);
        Assert.Equal(8, corpo.velocity.y);
        Assert.Same(jeff.sons[0], som.clip);
        Assert.True(som.isPlaying);

        // With y forced to -3 the player is falling, yet the Space after the empty frame still
        // jumps to 8, so one extra jump is allowed in the air.
        corpo.velocity = new Vector2(0, -3);
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.Equal(8, corpo.velocity.y);

        // A further press while still airborne leaves y at -3, so only one air jump is granted
        // before landing.
        corpo.velocity = new Vector2(0, -3);
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.Equal(-3, corpo.velocity.y);

        // Landing on neve plays sons[1] and gives the jumps back: the ground jump that follows and
        // the air jump after it both succeed again.
        Collide(jeff, Ground("neve"));
        Assert.Same(jeff.sons[1], som.clip);
        Host.Frame(KeyCode.Space);
        corpo.velocity = new Vector2(0, -3);
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.Equal(8, corpo.velocity.y);
    }

    /// <summary>
    /// Each row pairs a surface with the indexes into sons of its two footstep clips, the first
    /// played by tocaPasso and the second by tocaPasso2.
    /// </summary>
    [Theory]
    [InlineData("grama", 2, 3)]
    [InlineData("pedra", 6, 7)]
    [InlineData("neve", 4, 5)]
    public void FootstepsFollowTheSurfaceOnlyOnTheGroundWhileMovingAndQuiet(string surface, int step, int step2)
    {
        movimentoPlayer jeff = Player();
        var som = jeff.GetComponent<AudioSource>();
        Host.Frame();
        Collide(jeff, Ground(surface));
        Host.Frame(KeyCode.D);
        // Right after landing the clip stays sons[1], which fits the quiet condition in the test
        // name: a step does not replace the landing sound at once.
        jeff.tocaPasso();
        Assert.Same(jeff.sons[1], som.clip);

        // After 0.2 s more of running, the footstep for the surface replaces the landing clip.
        Host.Run(0.2f, KeyCode.D);
        jeff.tocaPasso();
        Assert.Same(jeff.sons[step], som.clip);
        Host.Run(0.2f, KeyCode.D);
        jeff.tocaPasso2();
        Assert.Same(jeff.sons[step2], som.clip);

        // With no key held the player stops, so tocaPasso leaves the previous step clip in place.
        Host.Run(0.2f);
        jeff.tocaPasso();
        Assert.Same(jeff.sons[step2], som.clip);

        // D with Space leaves the ground, and in the air tocaPasso keeps the jump clip sons[0]
        // even while D is held.
        Host.Frame(KeyCode.D, KeyCode.Space);
        Host.Run(0.2f, KeyCode.D);
        jeff.tocaPasso();
        Assert.Same(jeff.sons[0], som.clip);
    }

    [Fact]
    public void TowerPlayerJumpsTwiceAndGetsTheJumpsBackAfterLanding()
    {
        var jeff = new GameObject("Jeff") { tag = "Player" };
        var corpo = Add<Rigidbody2D>(jeff);
        Add<Animator>(jeff);
        Add<BoxCollider2D>(jeff);
        var torre = Add<movimentacaoDePersonagem2>(jeff);
        // velocidade sets the horizontal speed and ForcaDoPulo the jump speed.
        torre.velocidade = 4;
        torre.ForcaDoPulo = 6;

        Host.Frame(KeyCode.D);
        Assert.Equal(4, corpo.velocity.x);
        Host.Frame(KeyCode.Space);
        Assert.Equal(6, corpo.velocity.y);
        Host.Frame();
        // The second Space adds another 6 to the 6 already there, giving 12. A third press in the
        // air changes nothing, so two jumps are allowed before landing.
        Host.Frame(KeyCode.Space);
        Assert.Equal(12, corpo.velocity.y);
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.Equal(12, corpo.velocity.y);

        Collide(torre, Ground("plataforma"));
        corpo.velocity = Vector2.zero;
        // After a landing with the velocity zeroed, Space does nothing 0.1 s later. It jumps to 6
        // once 0.2 s more have passed, so the jumps return only after a short time on the ground.
        Host.Run(0.1f);
        Host.Frame(KeyCode.Space);
        Assert.Equal(0, corpo.velocity.y);
        Host.Run(0.2f);
        Host.Frame(KeyCode.Space);
        Assert.Equal(6, corpo.velocity.y);

        Collide(torre, Ground("plataforma"));
        corpo.velocity = Vector2.zero;
        Host.Frame();
        Host.Frame(KeyCode.Space);
        Assert.Equal(6, corpo.velocity.y);
        Host.Run(0.2f);
        Host.Frame(KeyCode.Space);
        Assert.Equal(6, corpo.velocity.y);

        // The liberar trigger holds the PlayerPrefs key detectar at 1 while the tower player is
        // inside it.
        BoxCollider2D liberar = Ground("liberar");
        Enter(torre, liberar);
        Assert.Equal(1, PlayerPrefs.GetInt("detectar"));
        Exit(torre, liberar);
        Assert.Equal(0, PlayerPrefs.GetInt("detectar"));
    }

    [Fact]
    public void CameraFollowsTheActiveJeffWithXClamped()
    {
        var jeff = new GameObject("Jeff");
        jeff.transform.position = new Vector3(2, 5, 0);
        jeff.SetActive(false);
        var cam = Add<camera>("Camera");
        cam.offsetY = 2;
        cam.minX = -1;
        cam.maxX = 0.5f;
        cam.timelarp = 0.5f;

        // Jeff is inactive, so 0.1 s of frames leave the camera at the origin.
        Host.Run(0.1f);
        Assert.Equal(Vector3.zero, cam.transform.position);

        jeff.SetActive(true);
        Host.Frame();
        Host.Frame();
        // x is clamped from 2 down to maxX 0.5. y 3.5 is half of the target 5 + offsetY 2 = 7,
        // which fits one timelarp step of 0.5 from 0. z ends at -5.
        Assert.Equal(new Vector3(0.5f, 3.5f, -5), cam.transform.position);
    }

    [Fact]
    public void ParallaxScrollsFollowsThePlayerAndSnapsBackAfterOneTextureWidth()
    {
        var jeff = new GameObject("Jeff");
        jeff.transform.position = new Vector3(0, 7, 0);
        var fundo = Add<SpriteRenderer>("Montanha");
        // The sprite uses 100 of the texture's 205 pixels at 200 pixels per unit. The snap width
        // follows the whole texture: 205 / 200 scaled by 2 = 2.05 units.
        fundo.sprite = Sprite.Create(new Texture2D(205, 10), new Rect(0, 0, 100, 10), new Vector2(0.5f, 0.5f), 200);
        fundo.transform.localScale = new Vector3(2, 1, 1);
        var parallax = Add<ParallaxMontanha>(fundo.gameObject);
        parallax.moveSpeed = 5;
        parallax.scrollLeft = true;
        parallax.offsetY = 1;
        parallax.player = jeff.transform;

        Host.Run(0.4f);
        // 0.4 s at moveSpeed 5 moves the sprite left by 2, just short of 2.05. y is the player's 7
        // plus offsetY 1.
        Assert.Equal(-2, fundo.transform.position.x, 3);
        Assert.Equal(8, fundo.transform.position.y);

        jeff.transform.position = new Vector3(0, 9, 0);
        // The next frame carries x past -2.05, so it snaps back to 0, while y follows the player
        // to 9 + 1.
        Host.Frame();
        Assert.Equal(0, fundo.transform.position.x);
        Assert.Equal(10, fundo.transform.position.y);
    }
}
