/*
 * Covers quests and their rewards, the upgrade shop with its three currencies, the tabs, the store
 * purchase callbacks, online boosts, Play Games services and ads. Purchases are fed to
 * ProcessPurchase as hand-built Product objects, and the ad check reads captured Console output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Jogo
{
    [Fact]
    public void QuestsCountShowAndPayTheirBonusThenBringTheNext()
    {
        Carregar("Fase 1");
        // Five jumps, each followed by 60 steps so the player lands, complete the first quest.
        for (int i = 0; i < 5; i++) { Press("Jump"); Host.Step(60); }
        Assert.Equal(5, SaveQuests.GetValue("Jump"));

        var pause = Object.FindObjectOfType<Menu>().pause;
        pause.Pause();
        Assert.True(Scenes.Get("Completo1").activeSelf);
        Assert.Equal(1, Get<Image>("Progresso1").fillAmount);
        var manager = Get<ManagerScript>("GameManager");
        int moedas = manager.moedas;

        // Claiming pays 50 coins, stores them as questBonus, shows them as the prize, replaces
        // objective 1 with the dash quest and marks quest 0 done.
        Get<ObjetivosMenu>("ObjetivosMenu").Click(0);
        Assert.Equal(moedas + 50, manager.moedas);
        Assert.Equal(50, Save.questBonus);
        Assert.Equal("50", Get<Text>("PremioTexto").text);
        Assert.Equal("Use o dash 3 vezes", Get<Text>("Objetivo1").text);
        Assert.Equal(new[] { 0 }, SaveQuests.concluidas);
    }

    [Fact]
    public void ObjectivesKeepThreeUnfinishedQuestsAcrossTheSaveFile()
    {
        Carregar("StartMenu");
        // With quest 1 done, the active list skips it and takes the next unfinished quest, so
        // three remain: Jump, Ugreman, Dash. Refresh then loads the saved Dash value of 2.
        SaveQuests.concluidas.Add(1);
        SaveQuests.QuestAdd("Dash", 2);
        var manager = Get<ManagerScript>("GameManager");
        manager.SaveGeral();
        NovaExecucao();
        manager.LoadGeral();
        var objetivos = Object.FindObjectOfType<Objetivos>();
        Assert.Equal(new[] { "Jump", "Ugreman", "Dash" }, objetivos.activeQuests.ConvertAll(q => q.titulo));
        objetivos.Refresh();
        Assert.Equal(2, objetivos.activeQuests[2].valor);
    }

    [Fact]
    public void UpgradesAreBoughtWithCoinsRubiesOrHeartsAndKept()
    {
        Carregar("StartMenu");
        var manager = Get<ManagerScript>("GameManager");
        var loja = Get<UpgradeMenu>("Loja");
        manager.moedas = 450;
        manager.rubi = 2;

        // MaxBalas at level 0 costs 100 coins or 1 rubi. Buying raises maxBalas to 13 and the
        // level to 1, shows the next price of 400 and saves.
        Get<Price>("MaxBalas").Click();
        Assert.Equal("MaxBalas", Get<Text>("ItemTitulo").text);
        Assert.Equal("100", Get<Text>("ItemPreco").text);
        Assert.Equal("Por 1 Rubi", Get<Text>("ItemRubi").text);
        Assert.True(Scenes.Get("Comprar").activeSelf);
        loja.Comprar();
        Assert.Equal(350, manager.moedas);
        Assert.Equal(13, manager.maxBalas);
        Assert.Equal(1, manager.levelList1[0]);
        Assert.Equal("400", Get<Text>("MaxBalasPreco").text);
        Assert.True(File.Exists(manager.filePath));
        Assert.Equal(13, Buy.maxBalas);

        // A second Comprar without a new Click changes nothing.
        loja.Comprar();
        Assert.Equal(350, manager.moedas);
        Assert.Equal(1, Get<Price>("MaxBalas").level);

        // At level 1 the price is 2 rubis, and ComprarRubi spends both.
        Get<Price>("MaxBalas").Click();
        Assert.Equal("Por 2 Rubis", Get<Text>("ItemRubi").text);
        loja.ComprarRubi();
        Assert.Equal(0, manager.rubi);
        Assert.Equal(14, manager.maxBalas);
        Assert.Equal(2, manager.levelList1[0]);

        // Coracao costs 3 yellow hearts and raises maxVida to 4. The price then shows Max, and
        // further purchases are refused.
        manager.yellowHeart = 3;
        Get<Price>("Coracao").Click();
        Assert.True(Scenes.Get("ComprarHeart").activeSelf);
        loja.ComprarHeart();
        Assert.Equal(0, manager.yellowHeart);
        Assert.Equal(4, manager.maxVida);
        Assert.Equal("Max", Get<Text>("CoracaoPreco").text);
        manager.yellowHeart = 3;
        loja.ComprarHeart();
        Assert.Equal(3, manager.yellowHeart);
        Assert.Equal(4, manager.maxVida);
    }

    [Fact]
    public void TabsSwitchTheListOfLevels()
    {
        Carregar("StartMenu");
        // Levels are set in Buy before the reload so the shop reads them. Tab 1 switches to
        // levelList2, where DashCooldown at level 1 costs 200 and becomes clickable.
        Buy.levelList1[0] = 2;
        Buy.levelList1[1] = 2;
        Buy.levelList2[0] = 1;
        Carregar("StartMenu");
        Assert.Equal(2, Get<Price>("MaxBalas").level);
        Assert.False(Get<Button>("DashCooldown").enabled);
        Get<Selection>("Movimento").Click(1);
        Assert.Equal(1, Get<Price>("MaxBalas").level);
        Assert.Equal("200", Get<Text>("DashCooldownPreco").text);
        Assert.True(Get<Button>("DashCooldown").enabled);
        Assert.True(Get<Animator>("Movimento").GetBool("Click"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndOnlyAProcessedPurchaseGrants()
    {
        Carregar("StartMenu");
        var manager = Get<ManagerScript>("GameManager");
        var loja = Get<Purchaser>("Purchaser");
        // BuyProductID alone grants nothing. Only ProcessPurchase grants, each id its own reward,
        // and an unknown id is ignored.
        loja.BuyProductID("rubis5");
        Assert.Equal(0, manager.rubi);

        Product Produto(string id) => new Product(new ProductDefinition(id, ProductType.Consumable));
        loja.ProcessPurchase(new PurchaseEventArgs(Produto("rubis5")));
        loja.ProcessPurchase(new PurchaseEventArgs(Produto("amarelos3")));
        loja.ProcessPurchase(new PurchaseEventArgs(Produto("moedas5000")));
        loja.ProcessPurchase(new PurchaseEventArgs(Produto("gatinhos3")));
        loja.ProcessPurchase(new PurchaseEventArgs(Produto("desconhecido")));
        Assert.Equal(5, manager.rubi);
        Assert.Equal(5, Save.rubi);
        Assert.Equal("5", Get<Text>("RubiTexto").text);
        Assert.Equal(3, manager.yellowHeart);
        Assert.Equal("3", Get<Text>("YellowTexto").text);
        Assert.Equal(5000, manager.moedas);
        Assert.Equal("5000", Get<Text>("MoedasTexto").text);
        Assert.True(Scenes.Get("Gatinho").activeSelf);
        Assert.Equal(2, Get<Gatinho>("Gatinho").maisGatinhos);
        loja.RestorePurchases();
    }

    [Fact]
    public void OnlineBoostsAreBoughtOrEarnedAndThePlayerActsOnThem()
    {
        Carregar("Fase 1");
        var manager = Get<ManagerScript>("GameManager");
        var go = new GameObject("BusterOnline");
        go.SetActive(false);
        var online = go.AddComponent<BusterOnline>();
        online.autoshot = true;
        online.button = new GameObject("Botao");
        online.propaganda = new GameObject("Propaganda");
        online.ganhou = new GameObject("Ganhou");
        go.SetActive(true);
        Host.Step();

        // Autoshot costs 150 coins: 149 is refused, and 150 spends them all. The rewarded ad
        // grants autorun.
        manager.moedas = 149;
        online.Buy();
        Assert.False(manager.busterautoshot);
        manager.moedas = 150;
        online.Buy();
        Assert.True(manager.busterautoshot);
        Assert.Equal(0, manager.moedas);

        online.autoshot = false;
        online.ShowRewardedAd();
        Assert.True(manager.busterautorun);

        // With both boosts, the player runs right on its own and fires a single shot at a target
        // without input.
        var player = Get<Player>("Player");
        Host.Step(10);
        Assert.True(player.transform.position.x > 1);
        Host.Touch(Get<Radar>("Radar"), Get<Enemy_Life>("Ugreman"));
        Host.Step(2);
        Assert.Equal(11, manager.balas);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void PlayGamesSignsInKeepsAchievementsAndScores()
    {
        Carregar("StartMenu");
        Assert.True(Social.localUser.authenticated);
        // Achievement steps grow with the coins added, and a posted score is read back one step
        // later, after a scene round trip.
        int passos = GooglePlayGames.PlayGamesPlatform.Instance.GetSteps("ACHIEVEMENT_ID_PLACEHOLDER");
        Get<ManagerScript>("GameManager").AddMoedas(40);
        PlayServices.PostScore(321, "LEADERBOARD_ID");
        // The service keeps them when the menu loads again.
        Carregar("Fase 1");
        Carregar("StartMenu");
        Assert.Equal(passos + 40, GooglePlayGames.PlayGamesPlatform.Instance.GetSteps("ACHIEVEMENT_ID_PLACEHOLDER"));
        long recorde = 0;
        PlayServices.GetPlayerScore("LEADERBOARD_ID", s => recorde = s);
        Host.Step();
        Assert.Equal(321, recorde);
        // UnlockAchievement sets progress to 100, and the Show calls must not throw.
        PlayServices.UnlockAchievement("conquista");
        Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.GetProgress("conquista"));
        PlayServices.ShowAchievements();
        PlayServices.ShowLeaderboard();
        PlayServices.ShowLeaderboardEspecific("LEADERBOARD_ID");
    }

    [Fact]
    public void AdsShowThePlacementsTheGameAsksFor()
    {
        Carregar("Fase 1");
        // Console output is redirected to capture the ad log, and finally restores it even if a
        // step throws.
        var saida = System.Console.Out;
        var texto = new StringWriter();
        System.Console.SetOut(texto);
        try
        {
            // Reaching Saida shows a video ad within 60 steps.
            Host.Touch(Get<Player>("Player"), Get<NextScene>("Saida"));
            Host.Step(60);
        }
        finally { System.Console.SetOut(saida); }
        Assert.Contains("Ad shown: video", texto.ToString());
    }
}
