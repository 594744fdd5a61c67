/*
 * Checks the binary save across a simulated relaunch: values asserted after Engine.Reset and
 * NovaExecucao can only have come from the file. It also covers a file holding another serialized
 * type, and leaving a level through the pause menu with a claimed quest prize.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : Jogo
{
    [Fact]
    public void SaveGeralThenLoadGeralRestoresTheRunIntoANewOne()
    {
        Carregar("Fase 1");
        var manager = Get<ManagerScript>("GameManager");
        // Coins, ammo, a level entry, a buster, a quest and the phase are set, then written by
        // both SalvarDados and SaveGeral.
        manager.AddMoedas(120);
        manager.maxBalas = 14;
        manager.levelList2[1] = 3;
        manager.AddBuster(2);
        SaveQuests.QuestAdd("Jump", 4);
        Save.fase = "Fase 2";
        manager.SalvarDados();
        manager.SaveGeral();

        // A new run: static state as at launch, the same save folder.
        Engine.Reset();
        NovaExecucao();
        Carregar("StartMenu");
        manager = Get<ManagerScript>("GameManager");

        // StartMenu reads each value back, and the title shows the saved phase.
        Assert.Equal(120, manager.moedas);
        Assert.Equal(14, manager.maxBalas);
        Assert.Equal(3, manager.levelList2[1]);
        Assert.Equal(new[] { 2 }, manager.busters);
        Assert.Equal(4, SaveQuests.valores["Jump"]);
        Assert.Equal("Fase 2", Get<UnityEngine.UI.Text>("Titulo").text);
    }

    [Fact]
    public void AFileHoldingAnotherTypeIsRefusedAndTheMenuStillPlays()
    {
        Carregar("StartMenu");
        var manager = Get<ManagerScript>("GameManager");
        // A file holding an ArrayList instead of the save type makes LoadGeral throw
        // SerializationException.
        using (FileStream file = File.Create(manager.filePath))
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { 1 });
        Assert.Throws<SerializationException>(() => manager.LoadGeral());

        // A new run meets the refused file.
        Engine.Reset();
        NovaExecucao();
        // The next run still opens the menu with the default title Fase 1 and plays it. A later
        // LoadGeral returns without throwing.
        Carregar("StartMenu");
        Assert.Equal("Fase 1", Get<UnityEngine.UI.Text>("Titulo").text);
        Get<ModosDeJogo>("ModosDeJogo").PlayGame();
        Assert.Equal("Fase 1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Get<ManagerScript>("GameManager").LoadGeral();
    }

    [Fact]
    public void LeavingALevelForTheMenuKeepsItsPrizeWithoutReadingTheFileAgain()
    {
        Carregar("StartMenu");
        Get<ModosDeJogo>("ModosDeJogo").PlayGame();
        Host.Step(2);
        var manager = Get<ManagerScript>("GameManager");
        SaveQuests.QuestAdd("Jump", 5);
        var pause = Get<PauseMenu>("PauseMenu");
        pause.Pause();
        // Claiming quest 0 pays coins. After Sair the menu's manager has the same coin count and
        // concluidas still holds 0.
        Get<ObjetivosMenu>("ObjetivosMenu").Click(0);
        int moedas = manager.moedas;
        pause.Sair();
        Host.Step(2);

        Assert.Equal(moedas, Get<ManagerScript>("GameManager").moedas);
        Assert.Equal(new[] { 0 }, SaveQuests.concluidas);
    }
}
