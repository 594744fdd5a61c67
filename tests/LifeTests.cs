/*
 * Exercises the player's life cycle through the shared fixture. Tagged trigger contacts cost life
 * and push the player back, and a short window after a hit ignores further contacts. A first death
 * freezes time until a restart, and a second death ends the run with the time screen and a save
 * file. Other tests cover pick-ups pulled in by the Collect radius, the magnet bought in the menu,
 * the special bar and its shield, and the buster slots. Asserts read state back from manager and
 * player, so they depend on the exact number of steps taken between them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LifeTests : Jogo
{
    /// <summary>
    /// Returns the Collider2D of an object made by Novo from the given tag with a BoxCollider2D;
    /// the handlers under test branch on that tag.
    /// </summary>
    static Collider2D Zona(string tag) => Novo(tag, 0, 0, tag, null, typeof(BoxCollider2D)).GetComponent<Collider2D>();
    /// <summary>
    /// Clones the prefab of the first drop in Ugreman's Enemy_Popup list, so every pick-up here is
    /// the same Moedas prefab. The caller turns it into a heart or orb with the flags it sets
    /// afterwards.
    /// </summary>
    static Moedas Drop(string nome) => Object.Instantiate(Get<Enemy_Popup>("Ugreman").itens[0].item.gameObject).GetComponent<Moedas>();

    [Fact]
    public void ContactHurtsWithKnockbackDeathSlowsAndOneReviveIsAllowed()
    {
        Fase();
        var inimigo = Zona("Inimigos");
        // A first enemy contact at full life (3) costs one point and sets the knockback velocity
        // to exactly (-6, 8).
        player.SendMessage("OnTriggerEnter2D", inimigo);
        Assert.Equal(2, manager.currentVida);
        Assert.Equal(new Vector2(-6, 8), player.GetComponent<Rigidbody2D>().velocity);
        // A Damage zone right after the hit changes nothing, because the hit opened a window in
        // which further contacts are ignored.
        player.SendMessage("OnTriggerEnter2D", Zona("Damage"));
        Assert.Equal(2, manager.currentVida);
        // After 26 steps that window has closed, so the next contact tests the invencivel flag on
        // its own.
        Host.Step(26);
        player.invencivel = true;
        player.SendMessage("OnTriggerEnter2D", inimigo);
        Assert.Equal(2, manager.currentVida);
        player.invencivel = false;

        // Espinhos takes both remaining points at once instead of one, which starts the death
        // sequence and hides FonesObject.
        player.SendMessage("OnTriggerEnter2D", Zona("Espinhos"));
        Assert.Equal(0, manager.currentVida);
        Assert.False(player.estaVivo);
        Assert.True(player.GetComponent<Animator>().GetBool("Morrendo"));
        Assert.False(Scenes.Get("FonesObject").activeSelf);
        // Death is delayed: only after 76 steps is the RestartLevel panel up and Time.timeScale at
        // 0.
        Host.Step(76);
        GameObject restart = Scenes.Get("RestartLevel");
        Assert.True(restart.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // Restart revives in place with life back at 3 and time at 1; the test hides the panel
        // itself.
        restart.GetComponent<Renascer>().Restart();
        restart.SetActive(false);
        Assert.Equal(3, manager.currentVida);
        Assert.True(player.estaVivo);
        Assert.Equal(1, Time.timeScale);

        Host.Step(100);
        // With the revive used, a second death from 1 life shows FaseConcluidaTempo with the
        // elapsed time as mm:ss. Here 5 seconds is shown as 00:05 and mirrored to Save.tempo, and
        // the file at manager.filePath is written.
        manager.currentVida = 1;
        player.SendMessage("OnTriggerEnter2D", inimigo);
        Host.Step(76);
        Assert.True(Scenes.Get("FaseConcluidaTempo").activeSelf);
        Assert.Equal("00:05", Get<Text>("TempoTexto").text);
        Assert.Equal(5, Save.tempo);
        Assert.True(System.IO.File.Exists(manager.filePath));

        // TapToRestart reloads Fase 1 as a new scene: a different Player instance, and one step
        // later a GameManager back at 3 life.
        Get<RestartLevel>("FaseConcluidaTempo").TapToRestart();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Fase 1", SceneManager.GetActiveScene().name);
        Assert.True(Get<Player>("Player") != player);
        Host.Step();
        Assert.Equal(3, Get<ManagerScript>("GameManager").currentVida);
    }

    [Fact]
    public void PickUpsAddCoinsLifeAndBonusAndThePlayersRadiusPullsThem()
    {
        Fase();
        var moeda = Drop("Moeda");
        moeda.valor = 10;
        // One step lets the clone start before its trigger is fed.
        Host.Step();
        // Entering the Collect trigger starts the pull; 10 steps later the coin has left its spawn
        // x and moved left of x 1.
        moeda.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Collect"));
        Host.Step(10);
        Assert.True(moeda.transform.position.x != 6 && moeda.transform.position.x < 1);
        Host.Touch(player, moeda);
        // The gain lands between 11 and 14, not exactly at the set valor of 10, and pontos and the
        // coin text track moedas exactly.
        Assert.InRange(manager.moedas, 11, 14);
        Assert.Equal(manager.moedas, manager.pontos);
        Assert.Equal(manager.moedas.ToString(), Get<Text>("MoedasTexto").text);

        // Life is lowered first so the heart's effect shows: it ends at 3, not at 2 + valor 5.
        manager.currentVida = 2;
        var coracao = Drop("Coracao");
        coracao.heart = true;
        coracao.valor = 5;
        Host.Step();
        Host.Touch(player, coracao);
        Assert.Equal(3, manager.currentVida);
        var orb = Drop("Orb");
        orb.orb = true;
        orb.valor = 10;
        Host.Step();
        Host.Touch(player, orb);
        // The orb adds 10 to 12 bonus, shown with a percent sign.
        Assert.InRange(manager.bonus, 10, 12);
        Assert.Equal(manager.bonus + "%", Get<TMPro.TextMeshProUGUI>("BonusTexto").text);


        // The capsule plays its sound on the first touch; once that sound is stopped, touching the
        // same capsule again plays nothing.
        var capsula = Object.Instantiate(player.capsule);
        Host.Touch(player, capsula);
        Assert.True(AudioManager.instance.Playing("Capsule"));
        AudioManager.instance.Stop("Capsule");
        Host.Touch(player, capsula);
        Assert.False(AudioManager.instance.Playing("Capsule"));
    }

    [Fact]
    public void TheMagnetBoughtInTheMenuWidensTheRadiusInTheLevel()
    {
        // A magnet bought with 300 coins in StartMenu carries into the level started from the
        // menu: two steps after PlayGame the Collect circle has radius 3.
        Carregar("StartMenu");
        Get<ManagerScript>("GameManager").moedas = 300;
        Get<Price>("Ima").Click();
        Get<UpgradeMenu>("Loja").Comprar();
        Get<ModosDeJogo>("ModosDeJogo").PlayGame();
        Host.Step(2);
        Assert.Equal(3, Get<CircleCollider2D>("Collect").radius);
    }

    [Fact]
    public void AFullBarShowsTheSpecialWhoseShieldDrainsTheBonus()
    {
        Fase();
        // With especialbar at its default, BonusAdd caps bonus at 100 and a full bar shows
        // EspecialButton. With especialbar 1 further down, the same call reaches 150.
        manager.BonusAdd(150);
        Assert.Equal(100, manager.bonus);
        GameObject botao = Scenes.Get("EspecialButton");
        Assert.True(botao.activeSelf);
        botao.GetComponent<EspecialButton>().Click();
        GameObject escudo = Scenes.Get("Shield");
        Assert.True(escudo.activeSelf);
        // Over 76 steps the shield drains about ten points (89 to 91 left), hides the button and
        // keeps the player invencivel, so an enemy contact leaves life at 3.
        Host.Step(76);
        Assert.False(botao.activeSelf);
        Assert.True(player.invencivel);
        Assert.InRange(manager.bonus, 89, 91);
        player.SendMessage("OnTriggerEnter2D", Zona("Inimigos"));
        Assert.Equal(3, manager.currentVida);

        // Setting bonus nearly empty lets the drain finish within 20 steps, which closes the
        // shield and clears invencivel.
        manager.bonus = 1;
        Host.Step(20);
        Assert.False(escudo.activeSelf);
        Assert.False(player.invencivel);

        manager.especialbar = 1;
        manager.BonusAdd(150);
        Assert.Equal(150, manager.bonus);
        botao.SetActive(true);
        botao.GetComponent<EspecialButton>().Click();
        // The drain runs for 8 × 51 + 10 = 418 steps. Starting from 150 it stops at 100 instead of
        // running to zero, and the shield closes.
        Host.Step(8 * 51 + 10);
        Assert.Equal(100, manager.bonus);
        Assert.False(escudo.activeSelf);
    }

    [Fact]
    public void BustersFillTheSlotsWorkForTheirTimeAndFreeThem()
    {
        Fase();
        var item1 = Get<BusterItem>("Buster1");
        var item2 = Get<BusterItem>("Buster2");
        // bustertime 1 keeps each buster short enough to expire within the 50 steps below. With
        // two slots and three AddBuster calls, the slots first show Infinity and Clique.
        manager.bustertime = 1;
        manager.AddBuster(0);
        manager.AddBuster(1);
        manager.AddBuster(2);
        Assert.True(Scenes.Get("Buster1Infinity").activeSelf);
        Assert.True(Scenes.Get("Buster2Clique").activeSelf);

        // Key 1 triggers the first slot. While busterinfinity holds, a shot leaves balas at 12,
        // whereas a normal shot in PlayerTests leaves 11.
        Input.SetKey(KeyCode.Alpha1, true);
        Host.Step();
        Input.SetKey(KeyCode.Alpha1, false);
        Assert.True(manager.busterinfinity);
        Host.Touch(Get<Radar>("Radar"), Get<Enemy_Life>("Ugreman"));
        Press("Fire1");
        Assert.Equal(12, manager.balas);
        Host.Step(50);
        // When the first buster expires, busters holds {1, 2} and item1 takes equipedIndex 3 and
        // shows VidaExtra.
        Assert.False(manager.busterinfinity);
        Assert.Equal(new[] { 1, 2 }, manager.busters);
        Assert.Equal(3, item1.equipedIndex);
        Assert.True(Scenes.Get("Buster1VidaExtra").activeSelf);

        // Clicking the slot sets bustervidaextra, which spawns exactly one Coracao clone on the
        // next step.
        item1.Click();
        Assert.True(manager.bustervidaextra);
        Host.Step();
        Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Moedas>(), m => m.name == "Coracao(Clone)"));

        item2.Click();
        Assert.True(manager.busterclique);
        // FinalizeEffectBuster empties the buster list.
        manager.FinalizeEffectBuster();
        Assert.Empty(manager.busters);
    }
}
