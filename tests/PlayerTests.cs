/*
 * Drives the Player through input axes, buttons, pointer events on the on-screen controls and
 * trigger messages, then reads velocity, flags and quest counters. Velocities are asserted in
 * exact units, so the numbers encode the player's movement: 8 for running, 6 in water, 20 for rope
 * and pad jumps, 16 for a dash. Objects with serialized references are built inactive, their
 * fields are assigned, and only then are they activated, so their startup code sees the values.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayerTests : Jogo
{
    /// <summary>
    /// Expression-bodied, so the component is looked up again on every use instead of being cached.
    /// </summary>
    Rigidbody2D corpo => player.GetComponent<Rigidbody2D>();

    /// <summary>
    /// Unlike the LifeTests helper, this places the tagged collider at (x, y), which the wall jump
    /// needs.
    /// </summary>
    static Collider2D Zona(string tag, float x = 0, float y = 0)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Sends a pointer press offset by (dx, dy) from the control's transform position; the
    /// joystick's tilt follows that offset.
    /// </summary>
    static void Aponta(Component alvo, float dx, float dy)
        => alvo.SendMessage("OnPointerDown", new PointerEventData { position = (Vector2)alvo.transform.position + new Vector2(dx, dy) });
    static void Solta(Component alvo) => alvo.SendMessage("OnPointerUp", new PointerEventData());

    [Fact]
    public void InputMovesThePlayerAtItsSpeedFromTheSecondStepAndFlipsIt()
    {
        Fase();
        Input.SetAxis("Horizontal", -1);
        // Input takes effect from the second frame: the first leaves velocity.x at 0, and the
        // second gives the full -8 and flips localScale.x negative.
        Engine.Frame();
        Assert.Equal(0, corpo.velocity.x);
        Engine.Frame();
        Assert.Equal(-8, corpo.velocity.x);
        Assert.False(player.viradoParaDireita);
        Assert.True(player.transform.localScale.x < 0);

        // In Agua the horizontal speed drops to 6, and Vertical gives an upward speed of 1.
        player.SendMessage("OnTriggerEnter2D", Zona("Agua"));
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        Assert.Equal(-6, corpo.velocity.x);
        Assert.Equal(1, corpo.velocity.y - 0, 3);
    }

    [Fact]
    public void TheJoystickSnapsPastTheSensitivityAndPassesSmallerTilts()
    {
        Fase();
        var joystick = Get<Joystick>("Joystick");
        // With sensitivity 0.4, a tilt of 70 gives the full 8, while 30 passes through as 2.4,
        // which is 8 × 0.3. With sensitivity 0.2 the same 30 snaps to 8. Releasing the joystick
        // stops the player.
        Aponta(joystick, 70, 0);
        Host.Step(2);
        Assert.Equal(8, corpo.velocity.x);
        Aponta(joystick, 30, 0);
        Host.Step();
        Assert.Equal(2.4f, corpo.velocity.x, 3);
        Save.sensitivity = 0.2f;
        Host.Step();
        Assert.Equal(8, corpo.velocity.x);
        Solta(joystick);
        Host.Step();
        Assert.Equal(0, corpo.velocity.x);
    }

    [Fact]
    public void AMovingPlatformCarriesThePlayerAndLent()
    {
        Fase();
        // At speed 5, 20 frames take the platform to x 2, halfway to B at x 4. The player and
        // Lent, both parented to it on contact, move with it.
        var plataforma = new GameObject("Plataforma") { tag = "PlataformaMovel" };
        plataforma.SetActive(false);
        var movel = plataforma.AddComponent<PlataformaMovel>();
        plataforma.AddComponent<BoxCollider2D>();
        movel.speed = 5;
        movel.positions = new[] { new GameObject("A").transform, new GameObject("B").transform };
        movel.positions[1].position = new Vector3(4, 0, 0);
        plataforma.SetActive(true);

        player.SendMessage("OnTriggerEnter2D", plataforma.GetComponent<Collider2D>());
        Assert.Same(plataforma.transform, player.transform.parent);
        Assert.Same(plataforma.transform, Scenes.Get("Lent").transform.parent);
        Engine.Frames(20);
        Assert.Equal(2, plataforma.transform.position.x, 3);
        Assert.Equal(2, player.transform.position.x, 3);
        // Leaving the trigger unparents the player.
        player.SendMessage("OnTriggerExit2D", plataforma.GetComponent<Collider2D>());
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void GroundAirAndWallJumpsCountTheirQuests()
    {
        Fase();
        // A ground jump counts Jump, and two air presses without puloDuplo count DualJump once.
        // With puloDuplo, three air presses raise DualJump from 1 to 3, so it allows one more air
        // jump.
        Press("Jump");
        Assert.Equal(1, SaveQuests.GetValue("Jump"));
        Host.Step(5);
        Press("Jump");
        Press("Jump");
        Assert.Equal(1, SaveQuests.GetValue("DualJump"));
        // 80 steps let the player land before the next case.
        Host.Step(80);

        manager.puloDuplo = true;
        Press("Jump");
        Host.Step(5);
        Press("Jump");
        Press("Jump");
        Press("Jump");
        Assert.Equal(3, SaveQuests.GetValue("DualJump"));
        Host.Step(80);

        // A solid wall 1 wide at x 1.1, beside the player, turns the second press into a wall jump
        // with an upward speed of 18.4.
        var parede = (BoxCollider2D)Zona("Parede", 1.1f, 4);
        parede.size = new Vector2(1, 10);
        parede.gameObject.layer = Scenes.Solido;
        Press("Jump");
        Host.Step(5);
        Press("Jump");
        Assert.Equal(1, SaveQuests.GetValue("JumpWall"));
        Assert.Equal(18.4f, corpo.velocity.y, 3);
    }

    [Fact]
    public void RopesLaunchPadsAndTheActionButtonJump()
    {
        Fase();
        var corrente = new GameObject("Corrente");
        corrente.SetActive(false);
        var c = corrente.AddComponent<Corrente>();
        c.m_collider = new GameObject("CorrenteCollider");
        c.m_fioArco = new GameObject("Fio");
        corrente.AddComponent<BoxCollider2D>();
        corrente.SetActive(true);
        Host.Step();
        player.transform.position = new Vector3(0, 5, 0);
        // On the rope, holding Jump for one frame gives an upward 20. After release, a pressed
        // jump leaves the speed below 20.
        Host.Touch(player, c);
        Assert.True(player.naCorda);
        corpo.velocity = Vector2.zero;
        Input.SetButton("Jump", true);
        Engine.Frame();
        Assert.Equal(20, corpo.velocity.y);
        Input.SetButton("Jump", false);
        Engine.Frame();
        Press("Jump");
        Assert.True(corpo.velocity.y < 20);
        // Leaving the rope clears naCorda.
        Host.Leave(player, c);
        Assert.False(player.naCorda);
        Host.Step(80);

        // The pad sets velocity to (forceImpulseX, 20) whatever the incoming (3, -5) was, and sets
        // stop, which clears within 16 frames.
        var cogumelo = new GameObject("Cogumelo", typeof(Animator), typeof(BoxCollider2D));
        cogumelo.SetActive(false);
        var pad = cogumelo.AddComponent<Cogumelo>();
        pad.forceImpulseX = 10;
        cogumelo.SetActive(true);
        Host.Step();
        corpo.velocity = new Vector2(3, -5);
        Host.Touch(player, pad);
        Assert.Equal(new Vector2(10, 20), corpo.velocity);
        Assert.True(player.stop);
        Engine.Frames(16);
        Assert.False(player.stop);
        Host.Step(80);

        var botao = Get<ActionButton>("ActionButton");
        // ActionButton jumps and releases itself within one step, bringing the Jump count to 2.
        Aponta(botao, 0, 0);
        Host.Step();
        Assert.False(botao.pressed);
        Assert.Equal(2, SaveQuests.GetValue("Jump"));
    }

    [Fact]
    public void DashNeedsMovementAndAFinishedCooldown()
    {
        Fase();
        manager.dashninja = 2;
        // Fire2 with no horizontal input does not dash, and the Dash counter reads -1.
        Input.SetButton("Fire2", true);
        Host.Step(2);
        Assert.Equal(-1, SaveQuests.GetValue("Dash"));

        // With input, the dash sets speed 16, disables the capsule collider and ignores collisions
        // between layers 20 and 11. Both are restored 12 steps later, and the cooldown starts.
        Input.SetAxis("Horizontal", 1);
        Host.Step(2);
        Assert.Equal(1, SaveQuests.GetValue("Dash"));
        Assert.Equal(16, corpo.velocity.x);
        Assert.False(player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(Physics2D.GetIgnoreLayerCollision(20, 11));
        Host.Step(12);
        Assert.True(player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.False(Physics2D.GetIgnoreLayerCollision(20, 11));
        Assert.True(DashDelay.isCooldown);

        // Pressing again during the cooldown does not dash. After 50 steps the cooldown ends and
        // its fill is 0.
        Input.SetButton("Fire2", false);
        Host.Step();
        Input.SetButton("Fire2", true);
        Host.Step(2);
        Assert.Equal(1, SaveQuests.GetValue("Dash"));
        Host.Step(50);
        Assert.False(DashDelay.isCooldown);
        Assert.Equal(0, Get<UnityEngine.UI.Image>("DashCooldown").fillAmount);

        Input.SetButton("Fire2", false);
        // DashButton dashes on pointer down. After release and one step, the player is back at
        // running speed 8 because Horizontal is still 1.
        var botao = Get<DashButton>("DashButton");
        Aponta(botao, 0, 0);
        Host.Step(2);
        Assert.Equal(2, SaveQuests.GetValue("Dash"));
        Solta(botao);
        Host.Step();
        Assert.Equal(8, corpo.velocity.x);
    }

    [Fact]
    public void TheHookNearestInRangeIsThrownPulledAndReleased()
    {
        Fase();
        // Each hook has a child SpriteRenderer, so the test can see it hidden while the player is
        // attached.
        GameObject Gancho(string nome, float x, float y)
        {
            var go = new GameObject(nome) { tag = "Gancho" };
            go.transform.position = new Vector3(x, y, 0);
            go.AddComponent<CircleCollider2D>();
            new GameObject(nome + "Sprite", typeof(SpriteRenderer)).transform.SetParent(go.transform);
            return go;
        }
        var longe = Gancho("Longe", 0, 9);
        var perto = Gancho("Perto", 3, 4);
        var radar = Get<Radar>("Radar");
        // Longe at (0, 9) is not targeted and leaves jumpInfo at (-1000, -1000, 1), while Perto at
        // (3, 4) becomes the target.
        radar.SendMessage("OnTriggerEnter2D", longe.GetComponent<Collider2D>());
        Host.Step();
        Assert.Equal(new Vector3(-1000, -1000, 1), player.jumpInfo.position);
        radar.SendMessage("OnTriggerEnter2D", perto.GetComponent<Collider2D>());
        Host.Step();
        Assert.Equal(perto.transform.position, player.jumpInfo.position);

        // A jump followed by an air jump throws the hook: Gancho counts 1, add_Velocidade becomes
        // 6, the hook sprite hides and the SpringJoint2D pulls.
        Press("Jump");
        Host.Step(3);
        Press("Jump");
        Assert.Equal(1, SaveQuests.GetValue("Gancho"));
        Host.Step(10);
        Assert.Equal(6, player.add_Velocidade);
        Assert.False(perto.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.True(player.GetComponent<SpringJoint2D>().enabled);

        // The next jump releases the hook: speed bonus 0, sprite shown, joint off and no Plugue
        // left in the scene.
        Press("Jump");
        Assert.Equal(0, player.add_Velocidade);
        Assert.True(perto.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.False(player.GetComponent<SpringJoint2D>().enabled);
        Assert.Null(Object.FindObjectOfType<Plugue>());
    }

    [Fact]
    public void FireSpendsABulletAtTheNearestEnemyAndReloads()
    {
        Fase();
        var inimigo = Get<Enemy_Life>("Ugreman");
        Press("Fire1");
        // With no target in the radar, Fire1 spawns no bullet.
        Assert.Null(Object.FindObjectOfType<Bullet>());

        var perto = new GameObject("Perto") { tag = "Inimigos" };
        perto.transform.position = new Vector3(3, 1, 0);
        perto.AddComponent<CircleCollider2D>();
        // Of two enemies in the radar, the nearer one at (3, 1) is selected.
        Host.Touch(Get<Radar>("Radar"), inimigo);
        Host.Touch(Get<Radar>("Radar"), perto.GetComponent<Collider2D>());
        Assert.Same(perto.transform, player.selectedTarget);

        // addicedamage 1 makes the ice shot deal 2 to 4, and one shot leaves 11 bullets, shown in
        // BalasTexto.
        manager.addicedamage = 1;
        Press("Fire1");
        Host.Step();
        Bullet bala = Object.FindObjectOfType<Bullet>();
        Assert.Equal(11, manager.balas);
        Assert.Equal(perto.transform.position, bala.target);
        Assert.InRange(bala.damage, 2, 4);
        Assert.Equal("Ice", bala.type);
        Assert.Equal(1, SaveQuests.GetValue("ShotIce"));
        Assert.Equal("11", Get<UnityEngine.UI.Text>("BalasTexto").text);

        // Firing the last bullet sets semBalas and shows "..."; after 52 steps it reloads to 14
        // with iceMaxBullet 2.
        manager.balas = 1;
        manager.iceMaxBullet = 2;
        Host.Step(5);
        Press("Fire1");
        Assert.True(manager.semBalas);
        Assert.Equal("...", Get<UnityEngine.UI.Text>("BalasTexto").text);
        Host.Step(52);
        Assert.False(manager.semBalas);
        Assert.Equal(14, manager.balas);
    }

    [Fact]
    public void ZSwitchesTheShotAndItsIndicators()
    {
        Fase();
        var arma = new GameObject("Arma");
        arma.SetActive(false);
        arma.AddComponent<Arma>().shotsParticles = new[] { new GameObject("Gelo"), new GameObject("Fogo") };
        arma.SetActive(true);
        // Z switches the shot from Ice to Fire, swaps the selection indicators and hides the ice
        // particle; clicking ShotBox switches back.
        Input.SetKey(KeyCode.Z, true);
        Host.Step();
        Input.SetKey(KeyCode.Z, false);
        Host.Step(2);
        Assert.Equal("Fire", Get<ShotBox>("ShotBox").selectBullet.type);
        Assert.True(Scenes.Get("FireSelecionado").activeSelf);
        Assert.False(Scenes.Get("IceSelecionado").activeSelf);
        Assert.False(arma.GetComponent<Arma>().shotsParticles[0].activeSelf);
        Get<ShotBox>("ShotBox").Click();
        Assert.Equal("Ice", Get<ShotBox>("ShotBox").selectBullet.type);
    }

    [Fact]
    public void HoldToFireKeepsShootingWithTheFireButton()
    {
        Fase();
        Host.Touch(Get<Radar>("Radar"), Get<Enemy_Life>("Ugreman"));
        // Holding JumpButton with a target fires once and releases: 11 bullets after 20 steps.
        // With clique set, holding fires repeatedly, leaving 8 after 20 steps, and stops on
        // release.
        var botao = Get<JumpButton>("JumpButton");
        Aponta(botao, 0, 0);
        Host.Step(20);
        Assert.Equal(11, manager.balas);
        Assert.False(botao.pressed);

        manager.clique = true;
        Aponta(botao, 0, 0);
        Host.Step(20);
        Assert.Equal(8, manager.balas);
        Solta(botao);
        Host.Step(20);
        Assert.Equal(8, manager.balas);
    }
}
