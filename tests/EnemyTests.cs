/*
 * Tests of enemy life, drops, status effects and spawning on the Jogo fixture. Each builds the
 * level with Fase, fetches or adds enemies, applies bullets with Host.Hit or Host.Touch and steps
 * frames. It then checks life fields, sliders, HUD text, coin counts and saved records. Random
 * drops and effect rolls are checked by range or under a fixed seed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Jogo
{
    [Fact]
    public void BulletsLowerTheEnemysLifeAndItsDeathDropsCountsAndRecords()
    {
        Fase();
        var inimigo = Get<Enemy_Life>("Ugreman");
        var bala = Bala(2);
        // Both hits use one bullet object. The life and slider reading 3 and the hit counter
        // reading 1 afterwards are what a repeated bullet is expected to leave.
        Host.Hit(inimigo, bala);
        Host.Hit(inimigo, bala);
        Assert.Equal(3, inimigo.life);
        Assert.Equal("1", Get<Text>("HitTexto").text);
        Assert.Equal(3, Get<Slider>("VidaInimigo").value);

        // A 2.5 hit takes life from 3 to 0.5, and a 0.1 hit then still ends it. On the next step
        // the death records one Ugreman in the quests and drops 3 to 5 coins, and
        // SalveDestroyables lists it as Ugreman1.
        Host.Hit(inimigo, Bala(2.5f));
        Assert.Equal(0.5f, inimigo.life);
        Host.Hit(inimigo, Bala(0.1f));
        Host.Step();
        Assert.True(inimigo == null);
        Assert.Equal(1, SaveQuests.GetValue("Ugreman"));
        Assert.InRange(Quantos<Moedas>(), 3, 5);
        manager.SalveDestroyables();
        Assert.Equal(new[] { "Ugreman1" }, Save.destroyables);
    }

    [Fact]
    public void DropsFollowTheirQuantitiesAndTheComplementSwapsThem()
    {
        Fase();
        var moeda = Get<Enemy_Popup>("Ugreman").itens[0].item;
        var popup = Novo("Popup", 0, 5, "Untagged", g =>
        {
            // The components are added in the callback rather than passed as Novo types. A
            // quantity of 0.5 is still expected to drop exactly one coin.
            g.AddComponent<Enemy_Popup>().itens = new[] { new Itens_Popup { item = moeda, qtd = 0.5f } };
            g.GetComponent<Enemy_Popup>().spawner = g.transform;
            // Index 0 of the complement is null. ModificItemPopup with 1, sent by name after a
            // step, is expected to swap in index 1, whose quantity 6 drops 3 to 6 more coins.
            g.AddComponent<PopupComplement>().itens = new[] { null, new Itens_Popup { item = moeda, qtd = 6 } };
        }).GetComponent<Enemy_Popup>();
        popup.SpawnerItem();
        Assert.Equal(1, Quantos<Moedas>());
        Host.Step();
        popup.SendMessage("ModificItemPopup", 1);
        popup.SpawnerItem();
        Assert.InRange(Quantos<Moedas>(), 1 + 3, 1 + 6);
    }

    [Fact]
    public void IceAndFireApplyByTheirRollAndClear()
    {
        Fase();
        var efeito = Get<Enemy_Effect>("Ugreman");
        efeito.iceEffect = new[] { new GameObject("Gelo") };
        efeito.fireEffect = new[] { new GameObject("Fogo") };
        // A value of 9.5 applies a status outright. Ice shows the ice object and leaves the fire
        // object off, and fire then replaces ice.
        efeito.TakeEffectRandomChance("Ice", 9.5f);
        Assert.Equal("Ice", efeito.status);
        Assert.True(efeito.iceEffect[0].activeSelf);
        Assert.False(efeito.fireEffect[0].activeSelf);
        efeito.TakeEffectRandomChance("Fire", 9.5f);
        Assert.Equal("Fire", efeito.status);
        // 201 steps after the fire, status is back to the empty string and the fire object is
        // hidden again.
        Host.Step(201);
        Assert.Equal(string.Empty, efeito.status);
        Assert.False(efeito.fireEffect[0].activeSelf);

        // With the seed fixed the rolls repeat. At damage 2, 400 rolls are expected to freeze 25
        // to 75 times, about 6 to 19 percent. Status is cleared before each roll so every roll
        // starts unfrozen.
        UnityEngine.Random.InitState(3);
        int gelados = 0;
        for (int i = 0; i < 400; i++)
        {
            efeito.status = string.Empty;
            efeito.TakeEffectRandomChance("Ice", 2);
            if (efeito.status == "Ice") gelados++;
        }
        Assert.InRange(gelados, 25, 75);
        // Raising the manager's icechance to 7 makes the same damage-2 roll freeze at once.
        manager.icechance = 7;
        efeito.status = string.Empty;
        efeito.TakeEffectRandomChance("Ice", 2);
        Assert.Equal("Ice", efeito.status);
    }

    [Fact]
    public void WalkersGroupsTargetsAndShieldsTakeHitsAndBreak()
    {
        Fase();
        var dieEffect = Get<Enemy_Life>("Ugreman").dieEffect;
        var moeda = Get<Enemy_Popup>("Ugreman").itens[0].item;
        // Local builder for a party member at (20, 5) with 3 vidas and its own slider, renderer
        // and effect objects.
        Enemies Membro(string nome) => Novo(nome, 20, 5, "Inimigos", g =>
        {
            var e = g.GetComponent<Enemies>();
            e.healthBox = new GameObject(nome + "Vida");
            e.healthSlider = g.AddComponent<Slider>();
            e.dieEffect = dieEffect;
            e.iceEffect = new GameObject(nome + "Gelo");
            e.render = g.AddComponent<SpriteRenderer>();
            e.vidas = 3;
        }, typeof(BoxCollider2D), typeof(Enemies)).GetComponent<Enemies>();
        var a = Membro("A");
        var b = Membro("B");
        var grupo = Novo("Grupo", 20, 5, "Untagged", g =>
        {
            var p = g.GetComponent<Party_Enemies>();
            p.enemies = new[] { a, b };
            p.dropMax = 2;
            p.spawnMoedas = g.transform;
            p.moeda = moeda;
            // Both smoke objects start hidden so that their activation can be seen.
            p.smokes = new[] { new GameObject("FumacaA", typeof(Animator)), new GameObject("FumacaB", typeof(Animator)) };
            p.smokes[0].SetActive(false);
            p.smokes[1].SetActive(false);
        }, typeof(Animator), typeof(Party_Enemies)).GetComponent<Party_Enemies>();
        Host.Step();

        // A 2-damage fire bullet leaves 1 of the 3 vidas and turns the renderer red. A second
        // bullet deactivates the member instead of destroying it, shows the first smoke and leaves
        // the group alive.
        Host.Touch(a, Bala(2, "Fire"));
        Assert.Equal(1, a.vidas, 3);
        Assert.Equal(Color.red, a.render.color);
        Host.Touch(a, Bala(2));
        Host.Step();
        Assert.False(a.gameObject.activeSelf);
        Assert.True(grupo.smokes[0].activeSelf);
        Assert.True(grupo != null);
        // With both members inactive, the next step sets the group's Die flag and drops dropMax
        // coins, here 2. The group object is destroyed 71 steps later.
        b.gameObject.SetActive(false);
        Host.Step();
        Assert.True(grupo.GetComponent<Animator>().GetBool("Die"));
        Assert.Equal(2, Quantos<Moedas>());
        Host.Step(71);
        Assert.True(grupo == null);

        var walker = Novo("Walker", 30, 1, "Inimigos", g =>
        {
            var e = g.GetComponent<Enemy>();
            e.healthSlider = g.AddComponent<Slider>();
            e.healthBox = new GameObject("WalkerVida");
            e.verificaChao = g.transform;
            e.verificaParede = g.transform;
            e.spawnMoedas = g.transform;
            e.moeda = moeda;
            e.dieEffect = dieEffect;
            e.iceEffect = new GameObject("WalkerGelo");
            e.vidas = 2;
        }, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Enemy)).GetComponent<Enemy>();
        // Hits of 0.6 + 1.5 = 2.1 meet the walker's 2 vidas, so it dies on the next step and the
        // coin total rises from 2 to 5.
        Host.Touch(walker, Bala(0.6f));
        Host.Touch(walker, Bala(1.5f));
        Host.Step();
        Assert.True(walker == null);
        Assert.Equal(5, Quantos<Moedas>());

        var alvo = Novo("Alvo", 40, 1, "Alvo", g =>
        {
            g.GetComponent<Target>().life = 2;
            g.GetComponent<Target>().dieEffect = dieEffect;
        }, typeof(Target)).GetComponent<Target>();
        // The target takes a step before its hits. Two 1-damage bullets end its life of 2 and
        // count once for Alvo in the quests.
        Host.Step();
        Host.Hit(alvo, Bala(1));
        Host.Hit(alvo, Bala(1));
        Host.Step();
        Assert.True(alvo == null);
        Assert.Equal(1, SaveQuests.GetValue("Alvo"));

        var escudo = Novo("Escudo", 0, 0, "Untagged", g =>
        {
            g.GetComponent<Escudo>().life = 10;
            g.GetComponent<Escudo>().DestroyHit = dieEffect;
            g.GetComponent<Escudo>().health = g.AddComponent<Slider>();
        }, typeof(Escudo)).GetComponent<Escudo>();
        // With no hit, 50 steps take the shield's slider from 10 to 9. One 1-damage hit then
        // lowers it by 5, to 4, and a touch by another bullet breaks the shield within two steps.
        Host.Step(50);
        Assert.Equal(9, escudo.health.value, 2);
        Host.Hit(escudo, Bala(1));
        Assert.Equal(4, escudo.health.value, 2);
        Host.Touch(escudo, Bala(1));
        Host.Step(2);
        Assert.True(escudo == null);

        var flash = Novo("Flash", 0, 0, "Untagged", g =>
        {
            g.GetComponent<Enemy_Flash>().material1 = new Material { name = "Normal" };
            g.GetComponent<Enemy_Flash>().material2 = new Material { name = "Claro" };
        }, typeof(SpriteRenderer), typeof(Enemy_Flash)).GetComponent<Enemy_Flash>();
        Host.Step();
        // A hit switches the sprite renderer to material2, and ten steps later it returns to
        // material1; both are told apart by name.
        Host.Hit(flash, Bala(1));
        Assert.Equal("Claro", flash.GetComponent<SpriteRenderer>().material.name);
        Host.Step(10);
        Assert.Equal("Normal", flash.GetComponent<SpriteRenderer>().material.name);
    }

    [Fact]
    public void SpawnersSpawnOncePerApproachAndIntrudersDieOfTheirHits()
    {
        Fase();
        var modelo = Get<Enemy_Life>("Ugreman").gameObject;
        var moeda = Get<Enemy_Popup>("Ugreman").itens[0].item;
        var drops = new[] { new Itens_Popup { item = moeda, qtd = 1 } };
        var spawner = Novo("Spawner", 0, 1, "Untagged", g =>
        {
            var s = g.GetComponent<Spawner>();
            // The enemy template is a copy of the level's Ugreman made into a prefab. The layer
            // field is a mask with bit 20 set.
            s.inimigo = Engine.MakePrefab(UnityEngine.Object.Instantiate(modelo));
            s.raio = 2;
            s.layer = 1 << 20;
            s.life = 7;
            s.itens = drops;
        }, typeof(Spawner)).GetComponent<Spawner>();
        Host.Step(5);
        // After five steps the level's Ugreman and one spawned enemy exist. Index 1 is taken as
        // the spawned one, which received the spawner's life of 7 and the very same drops array.
        var criados = UnityEngine.Object.FindObjectsOfType<Enemy_Life>();
        Assert.Equal(2, criados.Length);
        Assert.Equal(7, criados[1].life);
        Assert.Same(drops, criados[1].GetComponent<Enemy_Popup>().itens);
        // Moving the player 10 units away, beyond raio 2, and back counts as a new approach, so
        // one more enemy is spawned, three in all.
        player.transform.position = new Vector3(10, 1, 0);
        Host.Step();
        player.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        Assert.Equal(3, Quantos<Enemy_Life>());

        var intruso = Novo("Intruso", 50, 1, "Untagged", g =>
        {
            g.GetComponent<IntruderLife>().life = 4;
            g.GetComponent<IntruderLife>().healthSlider = g.AddComponent<Slider>();
            g.GetComponent<IntruderLife>().dieEffect = Get<Enemy_Life>("Ugreman").dieEffect;
        }, typeof(IntruderLife)).GetComponent<IntruderLife>();
        // The part passes damage to the intruder's life bar: a 4-damage hit with resistDamage 2
        // lowers the intruder from 4 to 2, and the slider follows.
        var parte = Novo("Parte", 50, 2, "Alvo", g =>
        {
            g.GetComponent<ThisTarget>().lifeBar = intruso;
            g.GetComponent<ThisTarget>().resistDamage = 2;
        }, typeof(BoxCollider2D), typeof(ThisTarget)).GetComponent<ThisTarget>();
        Host.Step();
        var bala = Bala(4);
        Host.Hit(parte, bala);
        Assert.Equal(2, intruso.life);
        Assert.Equal(2, intruso.healthSlider.value);
        // Touching with the same bullet leaves the hit counter at 1, yet it still ends the
        // intruder on the next step.
        Host.Touch(parte, bala);
        Assert.Equal("1", Get<Text>("HitTexto").text);
        Host.Step();
        Assert.True(intruso == null);
    }
}
