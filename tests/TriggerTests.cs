using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TriggerTests : Jogo
{
    /// <summary>
    /// Solto makes a bare GameObject with no components and sets whether it starts active, so a
    /// target can begin on or off without going through Novo.
    /// </summary>
    static GameObject Solto(string nome, bool ativo = true)
    {
        var go = new GameObject(nome);
        go.SetActive(ativo);
        return go;
    }

    /// <summary>
    /// Gatilho builds an object through Novo with a BoxCollider2D and the component T. It runs
    /// montar on that T inside Novo's setup callback and returns the component. Tests keep this
    /// reference and later compare it with null to see whether its object was destroyed.
    /// </summary>
    T Gatilho<T>(System.Action<T> montar) where T : Component
        => Novo(typeof(T).Name, 0, 0, "Untagged", g => montar(g.GetComponent<T>()), typeof(BoxCollider2D), typeof(T)).GetComponent<T>();

    [Fact]
    public void TriggersToggleActivateAndDestroyWhatTheyName()
    {
        Fase();
        // b starts inactive so the first touch shows the toggle working both ways: a turns off and
        // b turns on.
        GameObject a = Solto("A"), b = Solto("B", false);
        var ativador = Gatilho<Ativador>(t => t.actives = new[] { a, b });
        Host.Touch(player, ativador);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        // With onlyActive set, a second touch leaves both targets active instead of flipping a
        // back off. With destroy false, this trigger outlives the next step.
        var soAtiva = Gatilho<Ativador>(t => { t.actives = new[] { a, b }; t.onlyActive = true; t.destroy = false; });
        Host.Touch(player, soAtiva);
        Assert.True(a.activeSelf && b.activeSelf);
        Host.Step();
        // Unity's overloaded == treats a destroyed component as null. So this checks that the
        // first trigger is gone one step after the touch, not at the moment of contact.
        Assert.True(ativador == null);
        Assert.True(soAtiva != null);

        GameObject camera = Solto("Camera", false);
        var cameras = Gatilho<AtivadorDeCameras>(t => t.m_camera = camera);
        Host.Leave(player, cameras);
        Assert.True(camera.activeSelf);
        Input.SetAxis("Horizontal", -1);
        Host.Step(2);
        Input.SetAxis("Horizontal", 0);
        // The first Leave turned the camera on, but this one, after two steps of leftward input,
        // turns it off. The effect of Leave depends on how the player moved in between.
        Host.Leave(player, cameras);
        Assert.False(camera.activeSelf);

        GameObject alvo = Solto("Aparece");
        var auto = Gatilho<AutoActive>(t => t.objActive = alvo);
        Host.Step();
        // One step with nothing touching already deactivates the AutoActive target; only contact
        // with the Radar object switches it back on.
        Assert.False(alvo.activeSelf);
        Host.Touch(Get<Radar>("Radar"), auto);
        Assert.True(alvo.activeSelf);

        GameObject lixo = Solto("Lixo");
        // The null entry in destroy does not stop lixo or the trigger itself from being destroyed,
        // as the assertion after the next step shows.
        var destruidor = Gatilho<Destruidor>(t => t.destroy = new[] { lixo, null });
        var dicas = Gatilho<DestroyDicas>(t => t.dica = new GameObject("Dica", typeof(Animator)));
        GameObject vitima = Novo("Vitima", 0, 0, "Item", null, typeof(BoxCollider2D));
        var fundo = Gatilho<DestroyEnterCollider>(t => { });
        GameObject portao = Solto("Portao", false);
        var destroyAndActive = Gatilho<DestroyAndActive>(t => { t.m_actives = new[] { portao }; t.destroyables = new List<GameObject> { vitima }; });
        Host.Touch(player, destruidor);
        Host.Touch(player, dicas);
        Host.Touch(vitima.GetComponent<Collider2D>(), fundo);
        Host.Step();
        Assert.True(lixo == null && destruidor == null && vitima == null);
        Assert.True(dicas.dica.GetComponent<Animator>().GetBool("Close"));
        // DestroyDicas first sets Close on the tip's Animator and destroys itself 21 steps later.
        // By then DestroyAndActive has activated portao and removed itself.
        Host.Step(21);
        Assert.True(dicas == null);
        Assert.True(portao.activeSelf);
        Assert.True(destroyAndActive == null);
    }

    [Fact]
    public void LeversFireMushroomsAndStonePilesAnswerTheirHits()
    {
        Fase();
        var alavanca = Gatilho<Alavanca>(t => t.anim = t.gameObject.AddComponent<Animator>());
        Host.Hit(alavanca, Bala(1));
        Assert.True(alavanca.anim.GetBool("Open"));
        // One hit from Bala(1) opens the lever, and within 101 steps Open is false again without
        // any further input.
        Host.Step(101);
        Assert.False(alavanca.anim.GetBool("Open"));

        var cogumelo = Gatilho<CogumeloFire>(t => t.fire = Solto("Fogo", false));
        // OnParticleCollision is delivered by name with an enemy object as its argument. It lights
        // the fire, which goes out within 351 steps.
        cogumelo.SendMessage("OnParticleCollision", Get<Enemy_Life>("Ugreman").gameObject);
        Assert.True(cogumelo.fire.activeSelf);
        Host.Step(351);
        Assert.False(cogumelo.fire.activeSelf);

        var explosao = Get<Enemy_Life>("Ugreman").dieEffect;
        var pilha = Gatilho<PilhaDePedras>(t =>
        {
            // With vida 2 and one damage per bullet, the first hit leaves the collider enabled and
            // the second disables it.
            t.vida = 2;
            t.destroy = true;
            t.explosion = explosao;
            t.gameObject.AddComponent<ID>().number = "Pilha1";
            // The three Rigidbody2D children are the stones. After the breaking hit the first one
            // has an upward velocity of at least 30, and all are inactive 30 steps later.
            for (int i = 0; i < 3; i++) new GameObject("Pedra" + i, typeof(Rigidbody2D)).transform.SetParent(t.transform);
        });
        Host.Step();
        Host.Hit(pilha, Bala(1));
        Assert.True(pilha.GetComponent<BoxCollider2D>().enabled);
        Host.Hit(pilha, Bala(1));
        Assert.False(pilha.GetComponent<BoxCollider2D>().enabled);
        var pedras = pilha.GetComponentsInChildren<Rigidbody2D>();
        Assert.True(pedras[0].velocity.y >= 30);
        Host.Step(30);
        Assert.All(pedras, p => Assert.False(p.gameObject.activeSelf));
        Host.Step(80);
        Assert.True(pilha == null);
        // Once the pile has destroyed itself, saving lists its ID number "Pilha1" in
        // Save.destroyables.
        Get<ManagerScript>("GameManager").SalveDestroyables();
        Assert.Contains("Pilha1", Save.destroyables);

        var desativa = Novo("Desativa", 0, 0, "Untagged", null, typeof(Disable));
        // Dispose arrives by SendMessage and only deactivates the object, so activeSelf can still
        // be read afterwards.
        desativa.SendMessage("Dispose");
        Assert.False(desativa.activeSelf);
    }

    [Fact]
    public void FollowersFollowAndAimAndEffectsMoveAndRestore()
    {
        Fase();
        var lent = Scenes.Get("Lent").transform;
        player.transform.position = new Vector3(5, 1, 0);
        Host.Step(150);
        // After 150 steps with the player at x 5, Lent sits between x 2 and 5 and has copied the
        // player's localScale.
        Assert.InRange(lent.position.x, 2, 5);
        Assert.Equal(player.transform.localScale, lent.localScale);

        var anjo = Novo("Anjo", 0, 0, "Untagged", g => { g.GetComponent<Anjo>().player = player.transform; g.GetComponent<Anjo>().positionY = 2; g.GetComponent<Anjo>().delayX = 0.1f; g.GetComponent<Anjo>().delayY = 0.1f; }, typeof(Anjo));
        var orelha = Novo("Orelha", 0, 0, "Untagged", null, typeof(LentOrelha));
        var braco = Novo("Braco", 0, 0, "Untagged", g => g.GetComponent<LentRightArm>().follow = lent, typeof(LentRightArm));
        var roda = Novo("Roda", 0, 0, "Untagged", g => { g.GetComponent<RotateSmooth>().target = player.transform; g.GetComponent<RotateSmooth>().follow = lent; }, typeof(RotateSmooth));
        Input.SetAxis("Horizontal", 1);
        Host.Step(100);
        Assert.Equal(player.transform.position.y + 2, anjo.transform.position.y, 1);
        // Anjo keeps positionY 2 above the player, and while the player moves right its x scale is
        // -1.
        Assert.Equal(-1, anjo.transform.localScale.x);
        Assert.Equal(90, orelha.transform.localEulerAngles.z, 0);
        Assert.InRange(braco.transform.eulerAngles.z, 330, 350);
        Assert.Equal(lent.position, roda.transform.position);
        Input.SetAxis("Horizontal", 0);
        Host.Touch(Get<Radar>("Radar"), Get<Enemy_Life>("Ugreman"));
        Host.Step();
        // Once Radar touches Ugreman, the arm turns so its right vector points almost straight
        // along +x.
        Assert.True(braco.transform.right.x > 0.9f);

        var mover = Novo("Mover", 0, 0, "Untagged", g => g.GetComponent<MoveObject>().move = new Vector3(1, 0, 0), typeof(MoveObject));
        var fundo = Novo("Fundo", 12, 0, "Untagged", g => { var s = g.GetComponent<BGScroller>(); s.speed = -50; s.posX = 10; s.posY = 0; }, typeof(BGScroller));
        Host.Step(50);
        // A move of (1,0,0) ends at x 3 after 50 steps. BGScroller with speed -50 keeps x between
        // posX 10 and its start at 12.
        Assert.Equal(3, mover.transform.position.x, 2);
        Assert.InRange(fundo.transform.position.x, 10, 12);

        var camera = Novo("Camera", 0, 0, "Untagged", null, typeof(CameraShake)).GetComponent<CameraShake>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Host.Step();
        camera.StartCoroutine(camera.Shake(0.1f, 0.5f));
        // Shake moves the local position away from (0,0,-10) at once and restores it exactly
        // within six steps.
        Assert.NotEqual(new Vector3(0, 0, -10), camera.transform.localPosition);
        Host.Step(6);
        Assert.Equal(new Vector3(0, 0, -10), camera.transform.localPosition);

        int puffs = Quantos<Transform>();
        Press("Jump");
        // Pressing Jump adds exactly one Transform, and it is removed again within 41 steps.
        Assert.Equal(puffs + 1, Quantos<Transform>());
        Host.Step(41);
        Assert.Equal(puffs, Quantos<Transform>());
    }
}
