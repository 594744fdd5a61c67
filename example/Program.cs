/*
 * Runs the game without a window and prints what it computed at each stage. It points the save
 * folder at a fresh temporary directory, fixes the random seed and registers the scene builders,
 * all before the first load, because the builders run from the scene-loaded event. Results are
 * read through Scenes.Get and the static Save and SaveQuests fields.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: loads "StartMenu", presses Play and plays "Fase 1" with scripted input and the
// contacts a physics engine would report, then prints what the game computed.
string pasta = Path.Combine(Path.GetTempPath(), "platformer-example");
// Removing the folder first means the file check at the end reports only what this run wrote.
if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
Directory.CreateDirectory(pasta);
// Application.persistentDataPath reads this variable, so the game's save files go into the fresh
// folder.
Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", pasta);
UnityEngine.Random.InitState(7);
// This must come before the first LoadScene. Without the handler the scenes load empty, and every
// Scenes.Get throws.
Scenes.Hook();

SceneManager.LoadScene("StartMenu");
Host.Step(3);
Console.WriteLine("Menu: " + Scenes.Get<UnityEngine.UI.Text>("Titulo").text + " - " + Scenes.Get<UnityEngine.UI.Text>("Subtitulo").text);
Scenes.Get<MainMenu>("MainMenu").PlayGame();
Host.Step(2);
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

Player player = Scenes.Get<Player>("Player");
ManagerScript manager = Scenes.Get<ManagerScript>("GameManager");

void Walk(float ateX)
{
    Input.SetAxis("Horizontal", 1);
    while (player.transform.position.x < ateX) Host.Step();
    Input.SetAxis("Horizontal", 0);
    Host.Step(2);
    Console.WriteLine($"Walked to x = {player.transform.position.x:F1}");
}
void Press(string button)
{
    // The button is held across one Host.Step and then released, which gives a single press.
    Input.SetButton(button, true);
    Host.Step();
    Input.SetButton(button, false);
}

Walk(3);
Press("Jump");
Host.Step(10);
Press("Jump");
Host.Step(60);
Console.WriteLine($"Jumped: back on the ground at y = {player.transform.position.y:F1}");

var inimigo = Scenes.Get<Enemy_Life>("Ugreman");
Host.Touch(Scenes.Get<Radar>("Radar"), inimigo);
Console.WriteLine("Target: " + (player.selectedTarget != null ? player.selectedTarget.name : "none"));
// On a Unity object, == null is true once it is destroyed, so the loop ends when the enemy dies or
// after 20 shots.
for (int tiro = 1; inimigo != null && tiro <= 20; tiro++)
{
    Press("Fire1");
    Host.Step(2);
    Bullet[] balas = UnityEngine.Object.FindObjectsOfType<Bullet>();
    // Objects are listed in the order they were registered, so the newest bullet is last.
    Bullet bala = balas[balas.Length - 1];
    Console.WriteLine($"Shot {tiro}: bullets left {manager.balas}, damage {bala.damage:F1}, enemy life {inimigo.life:F1}");
    Host.Hit(inimigo, bala);
    Host.Step(10);
}
Console.WriteLine("Enemy " + (inimigo == null ? "defeated" : "still standing"));

foreach (Moedas drop in UnityEngine.Object.FindObjectsOfType<Moedas>()) Host.Touch(player, drop);
Host.Step();
Console.WriteLine($"Drops collected: coins {manager.moedas}, bonus {manager.bonus}, points {manager.pontos}");

Walk(10);
Host.Touch(player, Scenes.Get<CheckPoint>("CheckPoint"));
Console.WriteLine($"Checkpoint: restart point {Save.restartPoint}, destroyables [{string.Join(", ", Save.destroyables)}]");
Walk(15);
Host.Touch(player, Scenes.Get<NextScene>("Saida"));
Host.Step(60);

Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
Console.WriteLine($"Coins: {Save.moedas}  Points: {Save.pontos}  Phase saved: {Save.fase}");
foreach (var quest in SaveQuests.valores) Console.WriteLine($"Quest {quest.Key}: {quest.Value}");
string arquivo = Path.Combine(pasta, "playerInfo.dat");
Console.WriteLine("playerInfo.dat " + (File.Exists(arquivo) ? $"written, {new FileInfo(arquivo).Length} bytes" : "missing"));
