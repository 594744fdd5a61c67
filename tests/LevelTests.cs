/*
 * Tests of level flow on the Jogo fixture: checkpoints and restarts, the exit and scene loads, the
 * chest and cat rewards, the endless run, and dialogues. Each starts from Fase, drives triggers
 * through Host.Touch, SendMessage or direct calls, and steps frames. It checks the static Save
 * record, the active scene, Time.timeScale and UI text. After a scene load, objects are looked up
 * again by name, since references taken before the load can point at destroyed objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Jogo
{
    /// <summary>
    /// Bare trigger zone at the origin with the given name and tag, for sending to
    /// OnTriggerEnter2D.
    /// </summary>
    static Collider2D Zona(string nome, string tag) => Novo(nome, 0, 0, tag, null, typeof(BoxCollider2D)).GetComponent<Collider2D>();

    [Fact]
    public void ACheckpointKeepsTheRunAndWhatWasDestroyedAcrossARestart()
    {
        Fase();
        var inimigo = Get<Enemy_Life>("Ugreman");
        // Ugreman is killed before the checkpoint so that the restart can show it stays gone.
        Host.Hit(inimigo, Bala(10));
        Host.Step();
        manager.AddMoedas(7);
        player.transform.position = new Vector3(10, 1, 0);
        // The checkpoint stores the player's current position as the restart point, together with
        // the coins collected so far.
        Host.Touch(player, Get<CheckPoint>("CheckPoint"));
        Assert.Equal(new Vector3(10, 1, 0), Save.restartPoint);
        Assert.Equal(7, Save.moedas);

        // After the restart, found by name in Scenes, two steps pass. The new player starts at the
        // checkpoint, the killed enemy is absent and the manager holds the saved 7 coins.
        Scenes.Get("RestartLevel").GetComponent<RestartLevel>().TapToRestart();
        Host.Step(2);
        Assert.Equal(new Vector3(10, 1, 0), Get<Player>("Player").transform.position);
        Assert.True(Get<Enemy_Life>("Ugreman") == null);
        Assert.Equal(7, Get<ManagerScript>("GameManager").moedas);

        var numero = Novo("SaveNumber", 0, 0, "Untagged", g => g.GetComponent<SaveNumber>().saveNumber = 1, typeof(BoxCollider2D), typeof(SaveNumber));
        // A saveNumber of 1 matches index 1 of m_timelines. That timeline is hidden after creation
        // and is expected to be active again after one step.
        Host.Touch(Get<Player>("Player"), numero.GetComponent<SaveNumber>());
        var linhas = Novo("Timelines", 0, 0, "Untagged", g =>
            g.GetComponent<SaveTimelinesActive>().m_timelines = new[] { new GameObject("T0"), new GameObject("T1") }, typeof(SaveTimelinesActive));
        var t1 = linhas.GetComponent<SaveTimelinesActive>().m_timelines[1];
        t1.SetActive(false);
        Host.Step();
        Assert.True(t1.activeSelf);
    }

    [Fact]
    public void TheExitOpensThePanelSavesAndLoadsTheNextScene()
    {
        Fase();
        // A buster is added and clicked and Ugreman1 is marked destroyed, so the exit can be seen
        // to clear both.
        manager.AddBuster(0);
        Get<BusterItem>("Buster1").Click();
        Save.destroyables.Add("Ugreman1");
        Host.Touch(player, Get<NextScene>("Saida"));
        // Twelve steps after the touch, the completion panel is shown and told to open. Forty more
        // steps load Fase 2, store it in Save.fase, empty the destroyed list and the busters, and
        // write playerInfo.dat into the folder pasta.
        Host.Step(12);
        Assert.True(Scenes.Get("FaseConcluida").activeSelf);
        Assert.True(Get<Animator>("FaseConcluida").GetBool("Open"));
        Host.Step(40);
        Assert.Equal("Fase 2", SceneManager.GetActiveScene().name);
        Assert.Equal("Fase 2", Save.fase);
        Assert.Empty(Save.destroyables);
        Assert.Empty(Buy.busters);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(pasta, "playerInfo.dat")));

        // Once Fase 2 is in bonusStages, reloading Fase 1 leaves no exit object there.
        Save.bonusStages.Add("Fase 2");
        Carregar("Fase 1");
        Assert.True(Get<NextScene>("Saida") == null);
    }

    [Fact]
    public void ADeadPlayerAtTheExitReloadsTheLevel()
    {
        Fase();
        // Spikes are sent straight to the player's trigger handler. The exit then reloads Fase 1
        // instead of moving on, the old player reference reads as destroyed and Save.fase stays
        // Fase 1.
        player.SendMessage("OnTriggerEnter2D", Zona("Espinhos", "Espinhos"));
        Host.Touch(player, Get<NextScene>("Saida"));
        Assert.Equal("Fase 1", SceneManager.GetActiveScene().name);
        Assert.True(player == null);
        Assert.Equal("Fase 1", Save.fase);
    }

    /// <summary>
    /// Reward panel with nine sprites named S0 to S8, so a prize can be identified by the sprite
    /// shown. It starts inactive and is opened by the code under test.
    /// </summary>
    Recompensa Painel()
    {
        var recompensa = Novo("Recompensa", 0, 0, "Untagged", g =>
        {
            var r = g.GetComponent<Recompensa>();
            r.imagem = g.AddComponent<Image>();
            r.text = new GameObject("T").AddComponent<Text>();
            r.info = new GameObject("I").AddComponent<Text>();
            r.sprites = new Sprite[9];
            for (int i = 0; i < 9; i++) r.sprites[i] = new Sprite { name = "S" + i };
        }, typeof(Recompensa)).GetComponent<Recompensa>();
        recompensa.gameObject.SetActive(false);
        return recompensa;
    }

    [Fact]
    public void TheChestGivesAYellowHeartThroughTheCatAndLeadsOut()
    {
        Fase();
        var recompensa = Painel();
        var gatinho = Novo("Gatinho", 0, 0, "Untagged", g => g.GetComponent<Gatinho>().recompensa = recompensa, typeof(Gatinho)).GetComponent<Gatinho>();
        var bau = Novo("Bau", 5, 1, "Untagged", g =>
        {
            var b = g.GetComponent<Bau>();
            // With life 2, one 2-damage bullet opens the chest at once.
            b.life = 2;
            b.scene = "Fase 1_Bonus_1";
            b.recompensa = recompensa.gameObject;
            b.gatinho = gatinho;
        }, typeof(Animator), typeof(Bau)).GetComponent<Bau>();
        Host.Step();
        Host.Hit(bau, Bala(2));
        Assert.True(bau.GetComponent<Animator>().GetBool("Open"));
        // 151 steps later the game is paused at time scale 0 with the reward panel up.
        Host.Step(151);
        Assert.Equal(0, Time.timeScale);
        Assert.True(recompensa.gameObject.activeSelf);

        // Refresh fills the panel. Taking the prize gives one yellow heart, shows it in
        // YellowTexto, restores time scale 1 and hides both the panel and the cat.
        recompensa.Refresh();
        Assert.Equal("+ 1", recompensa.text.text);
        gatinho.Take();
        Assert.Equal(1, manager.yellowHeart);
        Assert.Equal("1", Get<Text>("YellowTexto").text);
        Assert.Equal(1, Time.timeScale);
        Assert.False(recompensa.gameObject.activeSelf);
        Assert.False(gatinho.gameObject.activeSelf);

        // NextScene, sent by name, loads the chest's bonus scene and records the stage it left,
        // Fase 1, in bonusStages.
        bau.SendMessage("NextScene");
        Assert.Equal("Fase 1_Bonus_1", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Fase 1" }, Save.bonusStages);
    }

    [Fact]
    public void TheCatHandsOutPrizesWhileItHasTurns()
    {
        Fase();
        var recompensa = Painel();
        var gatinho = Novo("Gatinho", 0, 0, "Untagged", g => g.GetComponent<Gatinho>().recompensa = recompensa, typeof(Gatinho)).GetComponent<Gatinho>();
        // A maisGatinhos of 1 gives the cat one more turn after the first, so it stays after the
        // first Take and is hidden after the second.
        gatinho.maisGatinhos = 1;
        int moedas = manager.moedas, bonus = manager.bonus;
        gatinho.Open();
        recompensa.Refresh();
        // The sprite name is read before Take hides the panel. The prize must show as more coins,
        // bonus or busters, or as sprite S2, S3 or S4.
        string premio = recompensa.imagem.sprite.name;
        gatinho.Take();
        Assert.True(manager.moedas > moedas || manager.bonus > bonus || manager.busters.Count > 0 || premio == "S3" || premio == "S2" || premio == "S4");
        Assert.True(gatinho.gameObject.activeSelf);
        gatinho.Open();
        gatinho.Take();
        Assert.False(gatinho.gameObject.activeSelf);
    }

    [Fact]
    public void TheEndlessRunMeasuresAddsSectionsAndPaysItsResult()
    {
        Fase();
        var distancia = Novo("Distancia", 0, 0, "Untagged", g => g.GetComponent<Distance>().text = g.AddComponent<Text>(), typeof(Distance)).GetComponent<Distance>();
        var mapas = new GameObject[6];
        for (int i = 0; i < 6; i++) { mapas[i] = new GameObject("Mapa" + i); if (i > 0) mapas[i].SetActive(false); }
        var retorno = Novo("Return", 20, 0, "Untagged", g => g.GetComponent<Return>().mapas = mapas, typeof(BoxCollider2D), typeof(Return)).GetComponent<Return>();
        var resultado = Novo("Resultado", 0, 0, "Untagged", g =>
        {
            var r = g.GetComponent<FaseConcluidaDistancia>();
            r.distance = distancia;
            r.distanceAtual = new GameObject("A").AddComponent<Text>();
            r.distanceAnterior = new GameObject("B").AddComponent<Text>();
            r.dinheiro = new GameObject("C").AddComponent<Text>();
            g.SetActive(false);
        }, typeof(Animator), typeof(FaseConcluidaDistancia)).GetComponent<FaseConcluidaDistancia>();
        Host.Step();
        // Moving the player to x = 40 reads as 40 m on the next step.
        player.transform.position = new Vector3(40, 1, 0);
        Host.Step();
        Assert.Equal(40, distancia.distance);
        Assert.Equal("40 m", distancia.text.text);

        // The Return trigger hides the current map and shows one of the next two, placed at (37,
        // -4, 0).
        Host.Touch(player, retorno);
        Assert.False(mapas[0].activeSelf);
        int ativo = System.Array.FindIndex(mapas, m => m.activeSelf);
        Assert.InRange(ativo, 1, 2);
        Assert.Equal(new Vector3(37, -4, 0), mapas[ativo].transform.position);

        // An earlier best of 25 m is beaten by this run's 40. The result pauses the game and pays
        // 80 coins, and after a step the leaderboard callback reports 40.
        Save.distance = 25;
        resultado.Open();
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Moedas ganhas: 80", resultado.dinheiro.text);
        long recorde = 0;
        PlayServices.GetPlayerScore("LEADERBOARD_ID", s => recorde = s);
        Host.Step();
        Assert.Equal(40, recorde);
        int moedas = manager.moedas;
        // Leaving stores the new record and the paid coins, then loads StartMenu.
        resultado.Sair();
        Assert.Equal(40, Save.distance);
        Assert.Equal(moedas + 80, Save.moedas);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);

        Host.Step();
        // A Save.tempo of 125 seconds is shown as 02:05, two minutes and five seconds.
        Save.tempo = 125;
        var tempo = Novo("Tempo", 0, 0, "Untagged", g => g.GetComponent<TempoForManager>().text = g.AddComponent<Text>(), typeof(TempoForManager));
        Host.Step();
        Assert.Equal("02:05", tempo.GetComponent<Text>().text);
    }

    [Fact]
    public void DialoguesTypeLetterByLetterAndMoveThroughTheSpeakers()
    {
        Fase();
        var painel = new GameObject("Dialogo", typeof(Animator));
        painel.SetActive(false);
        // The opening dialogue starts on the first frame, whichever Start comes first.
        var gatilho = Novo("Gatilho", 0, 0, "Untagged", g => g.GetComponent<DialogueTrigger>().dialogue = new[]
        {
            new Dialogue { name = "Lent", sentences = new[] { "Oi", "Vamos" } },
            new Dialogue { name = "Maine", sentences = new[] { "Sim" } },
        }, typeof(DialogueTrigger), typeof(DialogueStart)).GetComponent<DialogueTrigger>();
        var dialogos = Novo("DialogeManager", 0, 0, "Untagged", g =>
        {
            var d = g.GetComponent<DialogeManager>();
            d.nameText = g.AddComponent<Text>();
            d.dialogueText = new GameObject("Fala").AddComponent<Text>();
            d.animator = painel.GetComponent<Animator>();
        }, typeof(DialogeManager)).GetComponent<DialogeManager>();
        // The first frame opens the panel, shows the first speaker and types one letter.
        Host.Step();
        Assert.True(painel.activeSelf);
        Assert.Equal("Lent", dialogos.nameText.text);
        Assert.Equal("O", dialogos.dialogueText.text);
        // Letters appear one per step: Oi is complete one step after this call, and Vamos takes
        // six steps after the next one.
        dialogos.DisplayNextSentece();
        Host.Step();
        Assert.Equal("Oi", dialogos.dialogueText.text);
        Host.Step();
        dialogos.DisplayNextSentece();
        Host.Step(6);
        Assert.Equal("Vamos", dialogos.dialogueText.text);
        // After Lent's last sentence, the next call moves to Maine. A call after Maine's only
        // sentence closes the dialogue, and the panel is hidden 21 steps later.
        dialogos.DisplayNextSentece();
        Host.Step(16);
        Assert.Equal("Maine", dialogos.nameText.text);
        Host.Step(4);
        dialogos.DisplayNextSentece();
        Assert.False(dialogos.IsOpen);
        Host.Step(21);
        Assert.False(painel.activeSelf);
    }
}
