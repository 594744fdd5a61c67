/*
 * Builds the objects of two scenes from code and files each under its name for lookups. Hook
 * subscribes one handler to SceneManager.sceneLoaded. On each load the handler clears the name
 * table and builds the matching scene; any other scene name leaves the table empty. The load runs
 * the handler inside Engine.Build, so every script's Awake and OnEnable come after the whole scene
 * is built and its fields are set, in the order the scripts were added here. Prefab takes its
 * objects out of the scene and out of that wake queue, so they never wake and FindObjectsOfType
 * never returns them.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's scene builders: the objects of "StartMenu" and "Fase 1" with the game's classes and
/// the references each needs, as the scene files would hold them. Prefabs are blank placeholders
/// kept out of the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the layer of the ground. The player's solido mask is built from it as 1 &lt;&lt; 8 =
    /// 256.
    /// </summary>
    public const int Solido = 8;
    /// <summary>
    /// Obj fills this table. A repeated name keeps only the last object, and Get throws
    /// KeyNotFoundException for a name the current scene did not build.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    static bool hooked;

    /// <summary>Builds each scene when the engine stand-in loads it.</summary>
    public static void Hook()
    {
        // A second call would add a second handler and build every scene twice.
        if (hooked) return;
        hooked = true;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // The load destroyed the previous scene's objects, so their entries must not stay
            // reachable through Get.
            objects.Clear();
            if (scene.name == "StartMenu") StartMenu();
            if (scene.name == "Fase 1") Fase1();
        };
    }

    /// <summary>An object built by the last scene load, by its name.</summary>
    public static GameObject Get(string name) => objects[name];
    /// <summary>
    /// Gives null when the named object has no component of type T.
    /// </summary>
    public static T Get<T>(string name) where T : Component => objects[name].GetComponent<T>();

    /// <summary>
    /// x and y are local to parent. The parent is set first because SetParent keeps the world
    /// position, so a localPosition set afterward is measured from the parent.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", bool rect = false)
    {
        // The constructor picks the transform type from its type list, so a RectTransform is
        // requested here rather than added.
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        objects[name] = go;
        return go;
    }

    static T With<T>(string name, Transform parent = null) where T : Component => Obj(name, 0, 0, parent).AddComponent<T>();
    static Text Texto(string name, Transform parent = null) => With<Text>(name, parent);
    /// <summary>
    /// Scripts on an inactive object are not woken until the object is activated.
    /// </summary>
    static GameObject Inactive(string name, Transform parent = null)
    {
        GameObject go = Obj(name, 0, 0, parent);
        go.SetActive(false);
        return go;
    }
    /// <summary>
    /// Panels start inactive unless active is passed as true, and each carries an Animator.
    /// </summary>
    static Animator Panel(string name, Transform parent = null, bool active = false)
    {
        GameObject go = Obj(name, 0, 0, parent);
        go.SetActive(active);
        return go.AddComponent<Animator>();
    }
    /// <summary>
    /// The constructor adds the components while the scene build is queuing Awake calls. MakePrefab
    /// then drops them from that queue and from the scene. The prefab is never put in the name
    /// table, so Get cannot find it.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", params Type[] types)
    {
        var go = new GameObject(name, types) { tag = tag };
        return Engine.MakePrefab(go);
    }
    static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// One Sound is made for each name, and only Theme loops.
    /// </summary>
    static readonly string[] sons =
    {
        "Theme", "Click", "Buy", "Switch", "Impact", "Especial", "EspecialFim", "Recharge", "AirRecharge",
        "ShotIce", "ShotFire", "IceHit", "Freeze", "Fire", "MaineJump1", "MaineJump2", "MaineJump3", "Mainehehe",
        "MaineDash", "MaineDamage", "Wall", "Fall", "Agua", "Gancho", "CoinCollect", "HeartCollect", "OrbCollect",
        "UgreDie", "UgreDamage", "UgreDamage2", "UgreShot2", "Explosion", "Capsule", "Cogumelo",
        "Step1", "Step2", "Step3", "Lent", "Maine", "PortaOpen", "PortaClose"
    };

    /// <summary>
    /// Creates the objects both scenes share: audio, quests, the game manager, ads and music.
    /// </summary>
    static void Comum()
    {
        var audio = With<AudioManager>("AudioManager");
        audio.mixerMusic = new AudioMixerGroup { name = "Music" };
        audio.mixerEffects = new AudioMixerGroup { name = "Effects" };
        // Volume and pitch start at 1, and each clip takes its sound's name.
        audio.sounds = Array.ConvertAll(sons, s => new Sound { name = s, clip = new AudioClip { name = s }, volume = 1, pitch = 1, loop = s == "Theme" });

        var objetivos = With<Objetivos>("Objetivos");
        // Five quests, each with the count that completes it in maxValor and its bonus.
        objetivos.quests = new[]
        {
            new Quests { titulo = "Jump", description = "Pule 5 vezes", maxValor = 5, bonus = 50 },
            new Quests { titulo = "Shot", description = "Atire 10 vezes", maxValor = 10, bonus = 60 },
            new Quests { titulo = "Ugreman", description = "Derrote 1 Ugreman", maxValor = 1, bonus = 100 },
            new Quests { titulo = "Dash", description = "Use o dash 3 vezes", maxValor = 3, bonus = 40 },
            new Quests { titulo = "DualJump", description = "Pule no ar 3 vezes", maxValor = 3, bonus = 80 },
        };

        With<ManagerScript>("GameManager");
        With<UnityAds>("UnityAds");
        With<PlayMusic>("Musica").names = new[] { "Theme" };
    }

    /// <summary>
    /// Builds the pause panel, which is active from the start, and its quest list. The list has
    /// three slots, each with a text, a progress image and an inactive completion marker. The
    /// Premio panel starts inactive and holds its own text.
    /// </summary>
    static PauseMenu Pausa()
    {
        Animator anim = Panel("PauseMenu", null, true);
        var pause = anim.gameObject.AddComponent<PauseMenu>();
        var objetivosMenu = With<ObjetivosMenu>("ObjetivosMenu");
        objetivosMenu.textos = new[] { Texto("Objetivo1"), Texto("Objetivo2"), Texto("Objetivo3") };
        objetivosMenu.progress = new[] { With<Image>("Progresso1"), With<Image>("Progresso2"), With<Image>("Progresso3") };
        objetivosMenu.completo = new[] { Inactive("Completo1"), Inactive("Completo2"), Inactive("Completo3") };
        Animator premio = Panel("Premio");
        objetivosMenu.premio = premio.gameObject.AddComponent<Premio>();
        // This text is parented to the inactive Premio panel, so it stays inactive in the
        // hierarchy until the panel is shown.
        objetivosMenu.premio.text = Texto("PremioTexto", premio.transform);
        pause.objetivos = objetivosMenu;
        return pause;
    }

    static void StartMenu()
    {
        Comum();
        With<PlayServices>("PlayServices");
        With<MainMenu>("MainMenu");
        Pausa();

        var modos = Obj("ModosDeJogo").AddComponent<ModosDeJogo>();
        modos.gameObject.AddComponent<Animator>();
        modos.titulo = Texto("Titulo");
        modos.subtitulo = Texto("Subtitulo");
        modos.descricao = Texto("Descricao");
        modos.imagem = With<Image>("Imagem");
        // Seven sprites: a default one, then one for each phase from Fase1 to Fase6.
        modos.imagens = new[] { Sprite("Padrao"), Sprite("Fase1"), Sprite("Fase2"), Sprite("Fase3"), Sprite("Fase4"), Sprite("Fase5"), Sprite("Fase6") };

        var baloes = With<Baloes>("Baloes");
        baloes.balaoMoedas = Inactive("BalaoMoedas");
        baloes.balaoHistoria = Inactive("BalaoHistoria");
        baloes.balaoOn1 = Inactive("BalaoOn1");
        baloes.balaoOn2 = Inactive("BalaoOn2");

        Animator confirmar = Panel("Confirmar");
        confirmar.gameObject.AddComponent<ConfirmMenu>();
        // SairDoJogo holds the confirmation panel's object, which starts inactive.
        With<SairDoJogo>("SairDoJogo").confirmar = confirmar.gameObject;

        // The options panel starts active, unlike the other panels.
        Panel("Opcoes", null, true).gameObject.AddComponent<OptionsMenu>();
        var settings = With<SettingsMenu>("Settings");
        // The mixers carry the same names as the AudioManager's groups.
        settings.mixerMusic = new AudioMixer { name = "Music" };
        settings.mixerEffect = new AudioMixer { name = "Effects" };
        settings.sensitivity = With<Slider>("Sensibilidade");

        With<MoedasBox>("MoedasBox").text = Texto("MoedasTexto");
        With<RubiBox>("RubiBox").text = Texto("RubiTexto");
        With<YellowBox>("YellowBox").text = Texto("YellowTexto");

        Loja();

        Animator recompensaPanel = Panel("Recompensa");
        var recompensa = recompensaPanel.gameObject.AddComponent<Recompensa>();
        recompensa.imagem = With<Image>("RecompensaImagem", recompensaPanel.transform);
        recompensa.text = Texto("RecompensaTexto", recompensaPanel.transform);
        recompensa.info = Texto("RecompensaInfo", recompensaPanel.transform);
        recompensa.sprites = Array.ConvertAll(new[] { "Moedas", "Orb", "Rubi", "Gatinho", "Vida", "Amarelo", "Infinity", "Clique", "VidaExtra" }, Sprite);
        // Gatinho starts inactive. It points to the reward panel, and Purchaser points to it.
        var gatinho = Inactive("Gatinho").AddComponent<Gatinho>();
        gatinho.recompensa = recompensa;
        With<Purchaser>("Purchaser").gatinho = gatinho;
    }

    /// <summary>
    /// Builds the shop: an item description with its level bar, five priced items and three tabs,
    /// all under the Loja object.
    /// </summary>
    static void Loja()
    {
        var loja = With<UpgradeMenu>("Loja");
        var info = With<Description>("Descricao", loja.transform);
        info.comprarButton = Inactive("Comprar");
        info.maxButton = Inactive("Max");
        info.rubiButton = Inactive("ComprarRubi");
        info.heartButton = Inactive("ComprarHeart");
        info.titulo = Texto("ItemTitulo");
        info.info = Texto("ItemInfo");
        info.price = Texto("ItemPreco");
        info.rubi = Texto("ItemRubi");
        info.level = With<Level>("Level");
        info.level.full = With<Image>("Cheio");
        info.level.full.sprite = Sprite("Cheio");
        info.level.m_null = With<Image>("Vazio");
        info.level.m_null.sprite = Sprite("Vazio");
        // Forty-two level slots, named Slot0 to Slot41.
        info.level.vazio = new Image[42];
        for (int i = 0; i < 42; i++) info.level.vazio[i] = With<Image>("Slot" + i);

        // Each item is its own object under the shop. It holds an Animator, an Effect that the
        // lambda sets up before Price is added, and a Price. The Price uses a Button on the same
        // object and two child texts.
        Price Item(string name, int[] prices, Action<Effect> efeito)
        {
            GameObject go = Obj(name, 0, 0, loja.transform);
            go.AddComponent<Animator>();
            efeito(go.AddComponent<Effect>());
            var price = go.AddComponent<Price>();
            price.button = go.AddComponent<Button>();
            price.price = Texto(name + "Preco", go.transform);
            price.levelText = With<TextMeshProUGUI>(name + "Level", go.transform);
            price.titulo = name;
            price.description = "Melhora " + name;
            // The price arrays differ in length: three entries for MaxBalas, two for DashCooldown
            // and one for each other item.
            price.prices = prices;
            return price;
        }
        loja.prices = new[]
        {
            Item("MaxBalas", new[] { 100, 400, 1200 }, e => e.maxbalas = true),
            Item("DashCooldown", new[] { 200, 800 }, e => e.dashcooldown = true),
            Item("Coracao", new[] { 3 }, e => e.heart = true),
            Item("Infinity", new[] { 150 }, e => e.buster = 1),
            Item("Ima", new[] { 300 }, e => e.collect = true),
        };
        // Tabs follow the same pattern without Effect or Price: an Animator, a Selection and a
        // child level text.
        Selection Aba(string name)
        {
            GameObject go = Obj(name, 0, 0, loja.transform);
            go.AddComponent<Animator>();
            var aba = go.AddComponent<Selection>();
            aba.titulo = name;
            aba.description = "Itens de " + name;
            aba.levelText = With<TextMeshProUGUI>(name + "Level", go.transform);
            return aba;
        }
        loja.selections = new[] { Aba("Tiro"), Aba("Movimento"), Aba("Especial") };
    }

    /// <summary>
    /// Builds the playable level. The prefabs come first so that scene objects can reference them.
    /// Then come the HUD, the shared objects, the controls, the ground, the player, the death
    /// panels, an enemy, a checkpoint and the exit.
    /// </summary>
    static void Fase1()
    {

        // Prefabs kept out of the scene.
        GameObject shotHit = Prefab("ShotHit");
        // The two bullet prefabs differ in damage: 2 for ice and 3 for fire.
        GameObject shotIce = Prefab("ShotIce", "Bullet", typeof(ParticleSystem), typeof(Bullet));
        shotIce.GetComponent<Bullet>().damage = 2;
        GameObject shotFire = Prefab("ShotFire", "Bullet", typeof(ParticleSystem), typeof(Bullet));
        shotFire.GetComponent<Bullet>().damage = 3;
        GameObject smoke = Prefab("Smoke");
        GameObject dieEffect = Prefab("DieEffect");
        GameObject coinHit = Prefab("CoinHit");
        // Each drop prefab is tagged Item and has a RectTransform, a rigidbody, a circle collider
        // and Moedas; the heart and orb flags choose the kind. It returns the Rigidbody2D because
        // the enemy's drop list and the player's vidaSpawner hold that type.
        Rigidbody2D Drop(string name, bool heart, bool orb)
        {
            GameObject go = Prefab(name, "Item", typeof(RectTransform), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Moedas));
            var moeda = go.GetComponent<Moedas>();
            moeda.hitAnimation = coinHit;
            moeda.heart = heart;
            moeda.orb = orb;
            return go.GetComponent<Rigidbody2D>();
        }
        Rigidbody2D coin = Drop("Moeda", false, false), heartDrop = Drop("Coracao", true, false), orbDrop = Drop("Orb", false, true);
        GameObject plugPrefab = Prefab("Plugue", "Untagged", typeof(Animator), typeof(LineRenderer), typeof(Plugue));
        // This prefab has only a Rigidbody2D, which is the type fonesPrefab holds.
        Rigidbody2D fones = Prefab("Fones", "Untagged", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        Rigidbody2D capsule = Prefab("Capsula", "Item", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Capsule)).GetComponent<Rigidbody2D>();

        // HUD.
        With<MoedasBox>("MoedasBox").text = Texto("MoedasTexto");
        With<RubiBox>("RubiBox").text = Texto("RubiTexto");
        With<YellowBox>("YellowBox").text = Texto("YellowTexto");
        With<HitBox>("HitBox").text = Texto("HitTexto");
        GameObject especialButton = Obj("EspecialButton");
        especialButton.AddComponent<Animator>();
        especialButton.AddComponent<EspecialButton>();
        var bonusBox = With<BonusBox>("BonusBox");
        bonusBox.gameObject.AddComponent<Animator>();
        bonusBox.text = With<TextMeshProUGUI>("BonusTexto");
        // The bonus box gets the special button object built just above.
        bonusBox.button = especialButton;
        var shield = With<Shield>("Shield");
        shield.DestroyHit = dieEffect;

        // The manager comes after the HUD boxes, whose Start it relies on.
        Comum();
        With<Menu>("Menu").pause = Pausa();

        var shotBox = With<ShotBox>("ShotBox");
        // Index 0 is ice and index 1 is fire, the same order as the selection buttons below.
        shotBox.shots = new[]
        {
            new Shots { type = "Ice", index = 0, shot = shotIce, shotHit = shotHit },
            new Shots { type = "Fire", index = 1, shot = shotFire, shotHit = shotHit },
        };
        // Ice starts selected: its marker is active and the fire marker is inactive.
        With<ShotSelect>("ShotSelect").buttons = new[] { Obj("IceSelecionado"), Inactive("FireSelecionado") };

        var busterBox = With<BusterBox>("BusterBox");
        // Each buster slot has three inactive item markers and a hidden image. Its image and text
        // are created at the scene root, not under the slot.
        BusterItem Slot(string name)
        {
            var item = With<BusterItem>(name, busterBox.transform);
            item.itens = new[] { Inactive(name + "Infinity"), Inactive(name + "Clique"), Inactive(name + "VidaExtra") };
            item.imagem = With<Image>(name + "Imagem");
            item.imagem.gameObject.SetActive(false);
            item.text = With<TextMeshProUGUI>(name + "Texto");
            return item;
        }
        busterBox.item1 = Slot("Buster1");
        busterBox.item2 = Slot("Buster2");

        // Touch controls.
        With<Joystick>("Joystick");
        With<ActionButton>("ActionButton");
        With<JumpButton>("JumpButton");
        With<DashButton>("DashButton");
        With<AndroidComandos>("AndroidComandos");

        // Ground on the solid layer.
        GameObject chao = Obj("Chao", 50, -0.5f);
        chao.layer = Solido;
        chao.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        // The player and its child points.
        GameObject playerObj = Obj("Player", 0, 1, null, "Player", true);
        // The player sits on layer 20, outside the solido mask, which holds only layer 8.
        playerObj.layer = 20;
        playerObj.AddComponent<Rigidbody2D>();
        playerObj.AddComponent<Animator>();
        // A 1 by 2 capsule centred at y 1 spans y 0 to 2, so the player starts standing on the
        // ground's top.
        playerObj.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        playerObj.AddComponent<SpringJoint2D>().enabled = false;
        var dust = playerObj.AddComponent<DustEffect>();
        Transform pt = playerObj.transform;
        dust.spawnSmokeDash = Obj("SmokeDash", -0.5f, 0, pt).transform;
        dust.spawnSmokeJump = Obj("SmokeJump", 0, -1, pt).transform;
        dust.spawnSmokeWall = Obj("SmokeWall", 0.5f, 0, pt).transform;
        dust.spawnSmokeFire = Obj("SmokeFire", 1, 0.5f, pt).transform;
        dust.spawnSmokeWallJump = Obj("SmokeWallJump", 0.5f, -0.5f, pt).transform;
        dust.Smoke = smoke;
        var player = playerObj.AddComponent<Player>();
        player.capsule = capsule;
        player.alvo = Obj("Alvo").transform;
        player.jumpInfo = Obj("JumpInfo").transform;
        // The ground check sits at local y -1, which is world y 0 at the start, on the ground's
        // top. raioValidaChao is 0.2.
        player.verificaChao = Obj("VerificaChao", 0, -1, pt).transform;
        player.verificaParede = Obj("VerificaParede", 0.6f, 0, pt).transform;
        player.verificaAgua = Obj("VerificaAgua", 0, 0.8f, pt).transform;
        player.velocidade = 8;
        player.forcaPulo = 20;
        player.raioValidaChao = 0.2f;
        player.raioValidaParede = 0.1f;
        player.raioValidaAgua = 0.1f;
        player.solido = 1 << Solido;
        player.atirar = true;
        player.spawnBullet = Obj("SpawnBullet", 1, 0.5f, pt).transform;
        player.spawnCapsule = Obj("SpawnCapsule", 0, 0.5f, pt).transform;
        player.brokenHeart = Inactive("BrokenHeart", pt);
        player.fonesObject = Obj("FonesObject", 0, 1, pt);
        player.fonesPrefab = fones;
        player.spawnFones = Obj("SpawnFones", 0, 1, pt).transform;
        player.plugue = plugPrefab;
        player.bolhas = Inactive("Bolhas", pt);
        player.vidaSpawner = heartDrop;

        // The radar is a radius of 10 around the player. The enemy starts 6 units to the right.
        GameObject radar = Obj("Radar", 0, 0, pt, "Radar");
        radar.AddComponent<CircleCollider2D>().radius = 10;
        radar.AddComponent<Radar>();
        // A smaller radius of 1.5, on a child tagged Collect.
        GameObject collect = Obj("Collect", 0, 0, pt, "Collect");
        collect.AddComponent<CircleCollider2D>().radius = 1.5f;
        collect.AddComponent<CollectRadius>();

        // Death: the restart panel, its revive and the time result.
        Animator tempo = Panel("FaseConcluidaTempo");
        tempo.gameObject.AddComponent<RestartLevel>();
        tempo.gameObject.AddComponent<FaseConcluidaTempo>().text = Texto("TempoTexto", tempo.transform);
        // The restart object starts inactive. Its Renascer refers to the time panel, and the
        // player holds it as restartLevel.
        GameObject restart = Inactive("RestartLevel");
        restart.AddComponent<RestartLevel>();
        restart.AddComponent<Renascer>().restart = tempo.gameObject;
        player.restartLevel = restart;

        GameObject lent = Obj("Lent", -1, 1.5f);
        lent.AddComponent<LentFollow>();

        var dashDelay = With<DashDelay>("DashDelay");
        dashDelay.imageCooldown = With<Image>("DashCooldown");
        // The cooldown image starts empty.
        dashDelay.imageCooldown.fillAmount = 0;
        dashDelay.background = Inactive("DashFundo");
        dashDelay.player = pt;
        var bulletBox = With<BulletBox>("BulletBox");
        bulletBox.gameObject.AddComponent<Animator>();
        bulletBox.text = Texto("BalasTexto");
        bulletBox.follow = pt;
        bulletBox.timeToExit = 1;

        // An enemy with drops.
        GameObject inimigo = Obj("Ugreman", 6, 1, null, "Inimigos");
        inimigo.layer = 11;
        inimigo.AddComponent<Rigidbody2D>();
        inimigo.AddComponent<CircleCollider2D>();
        inimigo.AddComponent<ID>().number = "Ugreman1";
        // The life slider is a child of the enemy, 1.5 above it, and Enemy_Life holds it as
        // healthBox.
        GameObject vida = Obj("VidaInimigo", 0, 1.5f, inimigo.transform);
        vida.AddComponent<Slider>();
        var popup = inimigo.AddComponent<Enemy_Popup>();
        popup.spawner = inimigo.transform;
        // Drops: four of the coin prefab and one orb.
        popup.itens = new[] { new Itens_Popup { item = coin, qtd = 4 }, new Itens_Popup { item = orbDrop, qtd = 1 } };
        inimigo.AddComponent<Enemy_Effect>();
        var life = inimigo.AddComponent<Enemy_Life>();
        // The enemy has five life points. The bullet prefabs above start at damage 2 and 3.
        life.life = 5;
        life.timeOfVisible = 2;
        life.healthBox = vida;
        life.dieEffect = dieEffect;

        // The checkpoint stands at x 10, between the enemy and the exit, with ID CheckPoint1.
        GameObject checkpoint = Obj("CheckPoint", 10, 1);
        checkpoint.AddComponent<BoxCollider2D>();
        checkpoint.AddComponent<ID>().number = "CheckPoint1";
        checkpoint.AddComponent<CheckPoint>();

        Animator concluida = Panel("FaseConcluida");
        concluida.gameObject.AddComponent<FaseConcluida>();
        // The exit at x 15 leads to Fase 2 and refers to the completion panel, which starts
        // inactive.
        GameObject saida = Obj("Saida", 15, 1);
        saida.AddComponent<BoxCollider2D>();
        var next = saida.AddComponent<NextScene>();
        next.scene = "Fase 2";
        next.faseConcluida = concluida.GetComponent<FaseConcluida>();
    }
}
