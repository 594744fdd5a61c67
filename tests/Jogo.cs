using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run: no objects, the game's static state as at launch, a save folder
/// of its own and a fixed random seed; scenes come from the example's builders.
/// </summary>
public abstract class Jogo : IDisposable
{
    protected readonly string pasta = Path.Combine(Path.GetTempPath(), "platformer-tests", Guid.NewGuid().ToString("N"));

    protected Jogo()
    {
        Engine.Reset();
        NovaExecucao();
        Directory.CreateDirectory(pasta);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", pasta);
        UnityEngine.Random.InitState(1);
        Scenes.Hook();
    }

    static System.Collections.Generic.List<(System.Reflection.FieldInfo campo, object valor)> inicial;

    /// <summary>The game's static state as at launch: each static field's first value, collections anew.</summary>
    protected static void NovaExecucao()
    {
        if (inicial == null)
        {
            inicial = new System.Collections.Generic.List<(System.Reflection.FieldInfo, object)>();
            foreach (Type t in new[] { typeof(Save), typeof(Buy), typeof(SaveQuests), typeof(DashDelay), typeof(Purchaser),
                typeof(AudioManager), typeof(Objetivos), typeof(AndroidComandos), typeof(ManagerScript), typeof(ModosDeJogo) })
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) inicial.Add((f, f.GetValue(null)));
        }
        foreach (var (campo, valor) in inicial)
            campo.SetValue(null, valor is System.Collections.ICollection ? Activator.CreateInstance(valor.GetType()) : valor);
    }

    protected static void Carregar(string cena)
    {
        SceneManager.LoadScene(cena);
        Host.Step(2);
    }

    protected Player player;
    protected ManagerScript manager;

    /// <summary>Loads "Fase 1" and takes its player and manager.</summary>
    protected void Fase()
    {
        Carregar("Fase 1");
        player = Get<Player>("Player");
        manager = Get<ManagerScript>("GameManager");
    }

    protected static T Get<T>(string nome) where T : Component => Scenes.Get<T>(nome);

    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Step();
    }

    /// <summary>Builds an object as a scene would: fields set before Awake.</summary>
    protected static GameObject Novo(string nome, float x, float y, string tag, Action<GameObject> montar, params Type[] tipos)
    {
        GameObject go = null;
        Engine.Build(() =>
        {
            go = new GameObject(nome, tipos) { tag = tag };
            go.transform.position = new Vector3(x, y, 0);
            montar?.Invoke(go);
        });
        return go;
    }

    protected static Bullet Bala(float dano, string tipo = "Ice")
    {
        var b = Novo("Bala", 0, 0, "Bullet", null, typeof(BoxCollider2D), typeof(Bullet)).GetComponent<Bullet>();
        b.damage = dano;
        b.type = tipo;
        return b;
    }

    protected static int Quantos<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Length;

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Engine.Reset();
        Directory.Delete(pasta, true);
    }
}
