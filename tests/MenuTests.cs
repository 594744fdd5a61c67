/*
 * Drives the menus through scene loads and input. It covers the quit confirmation, the chapter
 * screen built from Save.fase, deleting the save from the menu or a level, pausing and resuming,
 * and options and audio. The scenes share static state in Save, Buy and SaveQuests, so each test
 * sets what it needs before calling a menu method. It then checks the scene name, Time.timeScale,
 * texts or files.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Jogo
{
    [Fact]
    public void StartMenuPlaysQuitsAndAsksBeforeLeaving()
    {
        Carregar("StartMenu");
        // Escape on StartMenu opens Confirmar with its Open animation but leaves Time.timeScale at
        // 1.
        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        Assert.True(Scenes.Get("Confirmar").activeSelf);
        Assert.True(Get<Animator>("Confirmar").GetBool("Open"));
        Assert.Equal(1, Time.timeScale);

        // QuitGame sets Application.quitRequested, and the scene remains usable, so PlayGame can
        // run afterwards.
        Get<MainMenu>("MainMenu").QuitGame();
        Assert.True(Application.quitRequested);

        Get<MainMenu>("MainMenu").PlayGame();
        Assert.Equal("Fase 1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<Player>());
    }

    [Theory]
    [InlineData("Fase 2_Bonus_1", "Fase 2", "Hora de se queimar!", "Fase2")]
    [InlineData("Fase 3", "Fase 3", "Hora de se molhar!", "Fase3")]
    [InlineData("Fase 6", "Fase 6", "O encontro", "Fase6")]
    public void ChapterMenuShowsTheSavedPhaseAndPlaysIt(string salva, string titulo, string subtitulo, string imagem)
    {
        Carregar("StartMenu");
        Save.fase = salva;
        var modos = Get<ModosDeJogo>("ModosDeJogo");
        // DefinirTextos is called after Save.fase is set so that the texts reflect the new value.
        modos.DefinirTextos();
        Assert.Equal(titulo, Get<Text>("Titulo").text);
        Assert.Equal(subtitulo, Get<Text>("Subtitulo").text);
        Assert.Equal(imagem, Get<Image>("Imagem").sprite.name);

        // PlayGame copies the manager's coins into Save.moedas and writes playerInfo.dat to the
        // save folder before loading the phase.
        Get<ManagerScript>("GameManager").moedas = 33;
        modos.PlayGame();
        Assert.Equal(titulo, SceneManager.GetActiveScene().name);
        Assert.Equal(33, Save.moedas);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(pasta, "playerInfo.dat")));
    }

    [Fact]
    public void PlayGameOnlineLoadsTheGivenPhase()
    {
        Carregar("StartMenu");
        Get<ModosDeJogo>("ModosDeJogo").PlayGameOnline("Fase 7");
        Assert.Equal("Fase 7", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HintBalloonsFollowTheCoins()
    {
        Carregar("StartMenu");
        // With no saved coins, the story balloon shows after 60 steps. With 151 saved coins, a
        // fresh StartMenu shows the coin balloon instead, plus exactly one of BalaoOn1 and
        // BalaoOn2.
        Host.Step(60);
        Assert.True(Scenes.Get("BalaoHistoria").activeSelf);
        Assert.False(Scenes.Get("BalaoMoedas").activeSelf);

        Save.moedas = 151;
        Carregar("StartMenu");
        Host.Step(80);
        Assert.True(Scenes.Get("BalaoMoedas").activeSelf);
        Assert.False(Scenes.Get("BalaoHistoria").activeSelf);
        Assert.True(Scenes.Get("BalaoOn1").activeSelf ^ Scenes.Get("BalaoOn2").activeSelf);
    }

    [Fact]
    public void DeleteFileInTheMenuRemovesTheSaveAndResetsTheProgress()
    {
        Carregar("StartMenu");
        Save.fase = "Fase 4";
        var manager = Get<ManagerScript>("GameManager");
        // Progress is spread across Save, Buy and SaveQuests and written both ways, so the reset
        // must clear the file and every static copy.
        manager.AddMoedas(215);
        manager.maxBalas = 15;
        manager.AddBuster(1);
        SaveQuests.QuestAdd("Jump", 3);
        manager.SalvarDados();
        manager.SaveGeral();
        // DeleteFile removes manager.filePath and resets the menu immediately: title Fase 1, coin
        // text 0, maxVida 3.
        Get<PauseMenu>("PauseMenu").DeleteFile();
        Assert.False(System.IO.File.Exists(manager.filePath));
        Assert.Equal("Fase 1", Get<Text>("Titulo").text);
        Assert.Equal("0", Get<Text>("MoedasTexto").text);
        Assert.Equal(3, manager.maxVida);

        // The reset carries into the next run: PlayGame passes 0 coins, 12 maxBalas, and no
        // busters or quest values.
        Get<ModosDeJogo>("ModosDeJogo").PlayGame();
        Assert.Equal(0, Save.moedas);
        Assert.Equal(12, Buy.maxBalas);
        Assert.Empty(Buy.busters);
        Assert.Empty(SaveQuests.valores);
    }

    [Fact]
    public void DeleteFileInALevelResetsTheProgressAndGoesToTheMenu()
    {
        Carregar("StartMenu");
        Carregar("Fase 1");
        Save.restartPoint = new Vector3(10, 1, 0);
        Save.destroyables.Add("Ugreman1");
        Save.fase = "Fase 3";
        Get<ManagerScript>("GameManager").AddMoedas(40);
        Get<ManagerScript>("GameManager").SalvarDados();
        // Called inside a level, DeleteFile also returns to StartMenu within two steps and clears
        // restartPoint and destroyables.
        Get<PauseMenu>("PauseMenu").DeleteFile();
        Host.Step(2);
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(Vector3.zero, Save.restartPoint);
        Assert.Empty(Save.destroyables);
        Assert.Equal(0, Get<ManagerScript>("GameManager").moedas);
        Assert.Equal("Fase 1", Get<Text>("Titulo").text);
    }

    [Fact]
    public void EscapeOrPPausesAndResumeHidesTheMenuLater()
    {
        Carregar("Fase 1");
        SaveQuests.QuestAdd("Jump", 2);
        // P pauses the game, and the pause menu shows quest progress: Jump at 2 of 5 gives a fill
        // of 0.4.
        Input.SetKey(KeyCode.P, true);
        Host.Step();
        Input.SetKey(KeyCode.P, false);
        GameObject menu = Scenes.Get("PauseMenu");
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Pule 5 vezes", Get<Text>("Objetivo1").text);
        Assert.Equal(0.4f, Get<Image>("Progresso1").fillAmount, 3);

        // Resume restores time at once, but the menu stays visible past 10 steps and is gone by
        // 20.
        menu.GetComponent<PauseMenu>().Resume();
        Assert.Equal(1, Time.timeScale);
        Host.Step(10);
        Assert.True(menu.activeSelf);
        Host.Step(10);
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void SairLeavesALevelForTheMenuAndQuitsFromTheMenu()
    {
        Carregar("Fase 1");
        // Sair depends on the scene: from a level it returns to StartMenu with time at 1, and from
        // the menu it requests quit.
        var pause = Object.FindObjectOfType<Menu>().pause;
        pause.Pause();
        pause.Sair();
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Get<PauseMenu>("PauseMenu").Sair();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PauseStopsTimeAndDespauseRemovesItself()
    {
        Carregar("Fase 1");
        // The object is built inactive so that pause is set before the component's Awake and
        // OnEnable run on activation. Once active it stops time, and Despause destroys the
        // component within 25 steps.
        var go = new GameObject("Pause");
        go.SetActive(false);
        var pause = go.AddComponent<Pause>();
        pause.pause = true;
        go.SetActive(true);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        pause.Despause();
        Host.Step(25);
        Assert.True(pause == null);
    }

    [Fact]
    public void OptionsAndSettingsSetTheMixersTheSensitivityAndTheButtons()
    {
        Carregar("StartMenu");
        var options = Get<OptionsMenu>("Opcoes");
        // Close hides the options only after 20 steps; Open sets the Animator's Open parameter.
        options.Close();
        Host.Step(20);
        Assert.False(options.gameObject.activeSelf);
        options.Open();
        Assert.True(options.GetComponent<Animator>().GetBool("Open"));

        var settings = Get<SettingsMenu>("Settings");
        // The default sensitivity is 0.4. The setters pass their values straight to each mixer's
        // Volume parameter and to Save.sensitivity.
        Assert.Equal(0.4f, Get<Slider>("Sensibilidade").value, 3);
        settings.SetVolumeMusic(-20);
        settings.SetVolumeEffect(-5);
        settings.SetSensitivity(0.8f);
        settings.mixerMusic.GetFloat("Volume", out float musica);
        settings.mixerEffect.GetFloat("Volume", out float efeitos);
        Assert.Equal(-20, musica);
        Assert.Equal(-5, efeitos);
        Assert.Equal(0.8f, Save.sensitivity);

        // ButtonsTransparence applies Save.transparency as its Image alpha within one step of
        // being created.
        Save.transparency = 0.3f;
        var botao = new GameObject("Botao", typeof(Image), typeof(ButtonsTransparence));
        Host.Step();
        Assert.Equal(0.3f, botao.GetComponent<Image>().color.a);
    }

    [Fact]
    public void OneAudioManagerPlaysStopsAndRoutesTheTheme()
    {
        Carregar("StartMenu");
        // AudioManager survives the scene load as the only instance. Theme plays on StartMenu and
        // routes to the Music group, while Click routes to Effects.
        var audio = AudioManager.instance;
        Assert.True(audio.Playing("Theme"));
        Carregar("Fase 1");
        Assert.Same(audio, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());

        audio.Play("Click");
        Assert.True(audio.Playing("Click"));
        audio.Stop("Click");
        Assert.False(audio.Playing("Click"));
        Assert.Equal("Music", System.Array.Find(audio.sounds, s => s.name == "Theme").source.outputAudioMixerGroup.name);
        Assert.Equal("Effects", System.Array.Find(audio.sounds, s => s.name == "Click").source.outputAudioMixerGroup.name);

        // An unknown sound name is ignored without throwing and reports as not playing.
        audio.Play("Nada");
        Assert.False(audio.Playing("Nada"));
    }
}
