/*
 * Level exit trigger. A living player entering it saves progress and loads the target scene,
 * possibly after a completion panel and an ad; a dead player instead reloads the current scene.
 * With resetDestroyables set, loading waits 0.2 s and then 0.8 s more for the panel; otherwise it
 * happens at once. The exit removes itself when its scene is already in the bonus stage list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour
{

    public string scene;
    public bool resetDestroyables = true;
    public bool propaganda = true;

    public FaseConcluida faseConcluida;

    bool feito;

    ManagerScript manager;

    void Start()
    {
        if (Save.bonusStages.Contains(scene))
        {
            // Destroy takes effect at the end of the frame, so the manager lookup below still
            // runs.
            Destroy(gameObject);
        }

        manager = FindObjectOfType<ManagerScript>();
    }

	void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (col.GetComponent<Player>().estaVivo)
            {
                if (resetDestroyables)
                {
                    Invoke("Next", 0.2f);
                }
                else
                {
                    Fim();
                }
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                // Time scale is global and survives scene loads, so it is reset here.
                Time.timeScale = 1;
            }
        }
    }

    void Next()
	{
        if (!feito)
        {
            if (faseConcluida != null)
            {
                faseConcluida.Open();
            }

            // The flag opens the panel only once per object, but every call still schedules Fim.
            feito = true;
        }

        Invoke("Fim", 0.8f);
	}

    void Fim()
    {
        Propaganda();
        Save.fase = scene;
        manager.FinalizeEffectBuster();
        manager.SalvarDados();
        manager.SaveGeral();

        if (resetDestroyables)
        {
            manager.ResetDestroyables();
        }

        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
    }

    void Propaganda()
    {
        if (propaganda)
        {
            if (resetDestroyables)
            {
                // The "video" placement is used for exits that reset destroyables, and "imagem"
                // for the others.
                FindObjectOfType<UnityAds>().ShowRewardedAd("video");
            }
            else
            {
                FindObjectOfType<UnityAds>().ShowRewardedAd("imagem");
            }
        }
    }
}
