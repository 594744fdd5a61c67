/*
 * Tests of enemy attacks on the Jogo fixture, over an engine that only records state. Each test
 * builds the level with Fase and adds objects through Novo, whose callback fills their fields. It
 * advances frames with Host.Step and delivers contacts with Host.Touch or Host.Hit. It then checks
 * positions, counts of live components from Quantos, and UI text. Destruction is checked with ==
 * null, Unity's test for a destroyed object, so a reference kept from before a step can be
 * compared after it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AttackTests : Jogo
{
    [Fact]
    public void ShootersFireWhenThePlayerIsNearAfterTheirChargeButNotFrozen()
    {
        Fase();
        var projetil = Engine.MakePrefab(new GameObject("Projetil", typeof(CircleCollider2D), typeof(Bullet_1_Enemy)));
        // The shooter sits at (8, 1) and spawns from its own transform. The prefab made from a
        // fresh object is not expected to count in Quantos, since the first check reads zero.
        var atirador = Novo("Atirador", 8, 1, "Inimigos", g =>
        {
            var a = g.GetComponent<Atirador>();
            a.bullet = projetil;
            a.shotSpawner = g.transform;
            a.timeToShot = 2;
            a.charge = new GameObject("Carga", typeof(ParticleSystem));
            a.charge.GetComponent<ParticleSystem>().duration = 0.5f;
            a.charge.transform.SetParent(g.transform);
            a.charge.SetActive(false);
        }, typeof(Enemy_Effect), typeof(Atirador)).GetComponent<Atirador>();
        // Twenty steps fall inside the charge: the charge object is already on but nothing has
        // fired. Ten more steps release exactly one bullet.
        Host.Step(20);
        Assert.Equal(0, Quantos<Bullet_1_Enemy>());
        Assert.True(atirador.charge.activeSelf);
        Host.Step(10);
        Assert.Equal(1, Quantos<Bullet_1_Enemy>());

        // Ice is forced through status and then rolled with 9.5, which applies it outright in
        // EnemyTests. While the shooter is frozen, 250 steps add no bullet, although the player
        // has not moved.
        atirador.GetComponent<Enemy_Effect>().status = "Ice";
        atirador.GetComponent<Enemy_Effect>().m_normalize = 100;
        atirador.GetComponent<Enemy_Effect>().TakeEffectRandomChance("Ice", 9.5f);
        Host.Step(250);
        Assert.Equal(1, Quantos<Bullet_1_Enemy>());

        // Fire replaces ice, so the shooter is no longer frozen. The player is moved to x = -20,
        // 28 units away, and from there the shooter is expected to stay silent.
        atirador.GetComponent<Enemy_Effect>().TakeEffectRandomChance("Fire", 9.5f);
        player.transform.position = new Vector3(-20, 1, 0);
        Host.Step(250);
        Assert.Equal(1, Quantos<Bullet_1_Enemy>());
    }

    [Fact]
    public void EnemyBulletsFlyLoseLifeAndDieOnContact()
    {
        Fase();
        // Ugreman's die effect from the level serves as both effects, so the bullets have a real
        // object to spawn when hit or destroyed.
        var efeito = Get<Enemy_Life>("Ugreman").dieEffect;
        var reta = Novo("Reta", 5, 1, "Damage", g =>
        {
            g.GetComponent<Bullet_1_Enemy>().dieEffect = efeito;
            g.GetComponent<Bullet_1_Enemy>().hitEffect = efeito;
            g.GetComponent<Bullet_1_Enemy>().vida = 3;
        }, typeof(CircleCollider2D), typeof(Bullet_1_Enemy)).GetComponent<Bullet_1_Enemy>();
        // From x = 5 the straight bullet is expected at x = 10 after 50 steps. Touching the radar
        // and a 2-damage player bullet leaves it alive with vida 3, and touching the player ends
        // it within two steps.
        Host.Step(50);
        Assert.Equal(10, reta.transform.position.x, 2);
        Host.Touch(reta, Get<Radar>("Radar"));
        Host.Touch(reta, Bala(2));
        Host.Step();
        Assert.True(reta != null);
        Host.Touch(reta, player);
        Host.Step(2);
        Assert.True(reta == null);

        var teleguiada = Novo("Teleguiada", 5, 1, "Damage", g =>
        {
            g.GetComponent<Bullet_2_Enemy>().dieEffect = efeito;
            g.GetComponent<Bullet_2_Enemy>().hitEffect = efeito;
            g.GetComponent<Bullet_2_Enemy>().vida = 2;
        }, typeof(CircleCollider2D), typeof(Bullet_2_Enemy)).GetComponent<Bullet_2_Enemy>();
        // The homing bullet starts at the same point but is expected at x = 3 after 50 steps,
        // moving the opposite way from the straight one.
        Host.Step(50);
        Assert.Equal(3, teleguiada.transform.position.x, 2);
        // Both hits use one bullet object. If both counted, 1.5 + 1.5 would exceed vida 2, so the
        // bullet staying alive shows the repeat is ignored. The 0.5 left is finished by the next
        // 1-damage bullet.
        var bala = Bala(1.5f);
        Host.Hit(teleguiada, bala);
        Host.Hit(teleguiada, bala);
        Host.Step();
        Assert.True(teleguiada != null);
        Host.Touch(teleguiada, Bala(1));
        Host.Step(2);
        Assert.True(teleguiada == null);
        Assert.Equal("1", Get<Text>("HitTexto").text);
    }

    /// <summary>
    /// Unity names an instance of a prefab by adding (Clone), so this finds every spawned ShotHit.
    /// The tests index the result in creation order.
    /// </summary>
    static Transform[] Hits() => System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "ShotHit(Clone)");

    [Fact]
    public void HitsSpawnTheirEffects()
    {
        Fase();
        var hit = Get<ShotBox>("ShotBox").selectBullet.shotHit;
        var particulas = Novo("Particulas", 0, 0, "Untagged", g => g.GetComponent<Bullet_Hit>().shotHit = hit,
            typeof(ParticleSystem), typeof(Bullet_Hit)).GetComponent<Bullet_Hit>();
        Host.Step();
        // The particle collision is sent by name with the ground object Chao. The hit is expected
        // at (50, -0.5, 0), away from the particle object at the origin.
        particulas.SendMessage("OnParticleCollision", Scenes.Get("Chao"));
        Assert.Equal(new Vector3(50, -0.5f, 0), Hits()[0].position);

        var nova = Novo("Nova", 0, 1, "Bullet", g => g.GetComponent<Bullet_New>().damage = 2,
            typeof(BoxCollider2D), typeof(Bullet_New)).GetComponent<Bullet_New>();
        // Bullet_New flies toward its target: after five steps it has passed x = 3 on its way to x
        // = 10.
        nova.target = new Vector3(10, 1, 0);
        Host.Step(5);
        Assert.True(nova.transform.position.x > 3);
        // Touching the player leaves it in place. Only the trigger from Ugreman's collider, sent
        // directly, destroys it, and its hit appears at the target point (10, 1, 0).
        Host.Touch(nova, player);
        Assert.True(nova != null);
        nova.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Ugreman"));
        Host.Step();
        Assert.True(nova == null);
        Assert.Equal(new Vector3(10, 1, 0), Hits()[1].position);
    }

    [Fact]
    public void ChasersFollowAndAimersTurnToThePlayer()
    {
        Fase();
        // The chaser at (8, 3) is expected to move left toward the player and face that way
        // through a negative x scale. The flyer at (-8, 3) moves right.
        var perseguidor = Novo("Perseguidor", 8, 3, "Inimigos", g => g.GetComponent<Moviments>().velocity = 0.2f, typeof(Moviments)).GetComponent<Moviments>();
        var voador = Novo("Voador", -8, 3, "Inimigos", g =>
        {
            g.GetComponent<Enemy_Life>().healthBox = new GameObject("VoadorVida", typeof(Slider));
            g.GetComponent<Enemy_Life>().life = 3;
        }, typeof(Rigidbody2D), typeof(Enemy_Popup), typeof(Enemy_Effect), typeof(Enemy_Life), typeof(enemy_moviments)).GetComponent<enemy_moviments>();
        var mira = Novo("Mira", 0, 5, "Untagged", null, typeof(LockAt_Player)).transform;
        var miraSuave = Novo("MiraSuave", 5, 1, "Untagged", null, typeof(LockAt_Smoth)).transform;
        var miraGelo = Novo("MiraGelo", 0, -3, "Untagged", null, typeof(Enemy_Effect), typeof(LockAt_Ice)).transform;
        Host.Step(5);
        Assert.True(perseguidor.transform.position.x < 8);
        Assert.True(perseguidor.transform.localScale.x < 0);
        Assert.True(voador.transform.position.x > -8);
        // The three angles agree with a player at x = 0, y = 1: straight down from (0, 5) is 270
        // degrees, straight left from (5, 1) is 180, and straight up from (0, -3) is 90.
        Assert.Equal(270, mira.eulerAngles.z, 1);
        Assert.Equal(180, miraSuave.eulerAngles.z, 1);
        Assert.Equal(90, miraGelo.eulerAngles.z, 1);

        // Once frozen, the aimer ignores the player's move to (5, -3). That move would otherwise
        // turn it to 0 degrees, since the player is now level with it on the right.
        miraGelo.GetComponent<Enemy_Effect>().TakeEffectRandomChance("Ice", 9.5f);
        player.transform.position = new Vector3(5, -3, 0);
        Host.Step();
        Assert.Equal(90, miraGelo.eulerAngles.z, 1);
    }

    [Fact]
    public void TheShipChargesSlowerOnIceFasterOnFireAndFiresWhenFull()
    {
        Fase();
        var projetil = Engine.MakePrefab(new GameObject("Raio", typeof(CircleCollider2D), typeof(Bullet_1_Enemy)));
        var nave = Novo("Nave", 10, 5, "Inimigos", g =>
        {
            var n = g.GetComponent<NaveCaida>();
            n.imagem = g.AddComponent<Image>();
            n.text = g.AddComponent<Text>();
            n.valor = 1;
            n.charge = new GameObject("Carga", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            n.shot = projetil;
            n.shotSpawner = g.transform;
        }, typeof(AudioSource), typeof(Enemy_Effect), typeof(NaveCaida)).GetComponent<NaveCaida>();
        // The ship's charge is shown as a percentage in text, and it reads 50% after 25 steps.
        Host.Step(25);
        Assert.Equal("50%", nave.text.text);
        // Two separate fire bullets raise the charge from 50% to 54% in one step. A 9.5 ice bullet
        // then brings it down to 53% ten steps later, and nothing has fired yet.
        Host.Hit(nave, Bala(1, "Fire"));
        Host.Hit(nave, Bala(1, "Fire"));
        Host.Step();
        Assert.Equal("54%", nave.text.text);
        Host.Hit(nave, Bala(9.5f, "Ice"));
        Host.Step(10);
        Assert.Equal("53%", nave.text.text);
        Assert.Equal(0, Quantos<Bullet_1_Enemy>());
        // Another 230 steps fill the charge: at least one shot is out and the fill image stands at
        // 1.
        Host.Step(230);
        Assert.NotEqual(0, Quantos<Bullet_1_Enemy>());
        Assert.Equal(1, nave.imagem.fillAmount);
    }

    [Fact]
    public void BombsExplodeOnThePlayer()
    {
        Fase();
        var bomba = Novo("Bomba", 3, 1, "Damage", g =>
        {
            g.GetComponent<Bomb>().explosion = Get<Enemy_Life>("Ugreman").dieEffect;
            g.GetComponent<Bomb>().alcance = new GameObject("Alcance");
            g.GetComponent<Bomb>().alcance.SetActive(false);
        }, typeof(CircleCollider2D), typeof(Bomb)).GetComponent<Bomb>();
        // The bomb's range object starts hidden. Touching the player shows it at once, without a
        // step, and the bomb is gone 12 steps later.
        Host.Touch(bomba, player);
        Assert.True(bomba.alcance.activeSelf);
        Host.Step(12);
        Assert.True(bomba == null);
    }
}
