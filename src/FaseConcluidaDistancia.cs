/*
 * Drives the level-complete panel for distance runs. On start it shows the current and best
 * distance and a coin reward, and posts the distance to a leaderboard. Open shows the panel and
 * freezes time. Close and Sair both save progress through ManagerScript and unfreeze time; Close
 * then restarts the scene, maybe with an ad, while Sair loads the start menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class FaseConcluidaDistancia : MonoBehaviour
{
    private Animator anim;
    public Distance distance;
    public Text distanceAtual;
    public Text distanceAnterior;
    public Text dinheiro;
    int moedas;
    ManagerScript manager;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        
    }

    private void Start()
    {
        manager = FindObjectOfType<ManagerScript>();

        distanceAtual.text = distance.distance.ToString("F0") + " metros";
        distanceAnterior.text = "Distância anterior: " + Save.distance.ToString("F0");
        // The cast applies before the multiply, so 12.7 metres gives 12 * 2 = 24 coins.
        moedas = (int)distance.distance*2;
        dinheiro.text = "Moedas ganhas: " + moedas.ToString();

        PlayServices.PostScore((long)distance.distance, "LEADERBOARD_ID");
    }

    public void Open()
    {
        //deixar ativo e parar o tempo
        gameObject.SetActive(true);
        anim.SetBool("Open", true);
        Time.timeScale = 0;
    }

    public void Close()
    {
        //Salvar, despausar o tempo, fechar a animação e reiniciar a fase
        Salve();
        Time.timeScale = 1;
        anim.SetBool("Open", false);
        // Invoke runs on scaled time, so timeScale must be back at 1 first or the restart would
        // never fire.
        Invoke("Restart", .3f);
    }

    void Salve()
    {
        //salver distancia
        if (distance.distance > Save.distance)
        {
            Save.distance = distance.distance;
        }

        manager.AddMoedas(moedas);
        manager.LifeIncrease(6);
        manager.FinalizeEffectBuster();
        manager.SalvarDados();
        manager.SaveGeral();
        manager.ResetDestroyables();
    }

    public void Restart()
    {
        Propaganda();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Propaganda()
    {
        // Range excludes 8, giving 1 to 7: 6 or 7 shows a video ad, 1 to 3 an image ad, and 4 or 5
        // no ad.
        int random = Random.Range(1, 8);
        if (random >= 6)
        {
            FindObjectOfType<UnityAds>().ShowRewardedAd("video");
        }
        if (random <= 3)
        {
            FindObjectOfType<UnityAds>().ShowRewardedAd("imagem");
        }
    }
    public void Sair()
    {
        Salve();
        SceneManager.LoadScene("StartMenu");
        Time.timeScale = 1;
    }
}
