using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public ObjetivosMenu objetivos;
    Animator anim;
    ManagerScript manager;

    private void Awake()
    {
        // References are cached in Awake because Start immediately deactivates the object.
        anim = GetComponent<Animator>();
        manager = FindObjectOfType<ManagerScript>();
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void Resume()
    {
        anim.SetBool("Open", false);
        Time.timeScale = 1;
        // The 0.3 s delay lets the closing animation play before the menu is disabled. Invoke runs
        // on scaled time, so timeScale is restored first.
        Invoke("Desactive", 0.3f);

        // Integer range 1..9, so the rewarded ad shows about one resume in nine.
        int num = Random.Range(1, 10);
        if (num == 5)
        {
            FindObjectOfType<UnityAds>().ShowRewardedAd("imagem");
        }
    }

    public void Pause()
    {
        gameObject.SetActive(true);
        anim.SetBool("Open", true);
        Time.timeScale = 0;

        objetivos.Refresh();
    }

    public void Sair()
    {
        //se for no menu sair do jogo / se não sair do minijogo retornando ao menu
        if (SceneManager.GetActiveScene().name == "StartMenu")
        {
            Debug.Log("Saiu do jogo!");
            Application.Quit();
        }
        else
        {
            // Destroyables are reset before leaving the minigame. timeScale goes back to 1 because
            // the pause set it to 0.
            manager.ResetDestroyables();
            SceneManager.LoadScene("StartMenu");
            Time.timeScale = 1f;
        }
    }

    //botões ao resumir e iniciar script
    public void Close()
    {
        anim.SetBool("Open", false);
        Invoke("Desactive", 0.3f);
    }
    public void Open()
    {
        gameObject.SetActive(true);
        anim.SetBool("Open", true);
        //atualiza os objetivos
        objetivos.Refresh();
    }

    public void Desactive()
    {
        gameObject.SetActive(false);
    }

    public void DeleteFile()
    {
        //deleta o jogo
        manager.DeleteSave();

        //se for no menu zera o valor, se não sai do minijogo
        if (SceneManager.GetActiveScene().name == "StartMenu")
        {
            // In the menu, the manager reloads data after deleting so the screen shows zeroed
            // values.
            manager.LoadGeral();
            try
            {
                //deleta os modos de jogos
                FindObjectOfType<ModosDeJogo>().DefinirTextos();
                FindObjectOfType<MoedasBox>().Refresh(manager.moedas);
            }
            catch
            {
                Debug.Log("Modos de jogo não foi encontrado.");
            }
        }
        else
        {
            // The menu keeps the static values, so they are zeroed here too.
            manager.LoadGeral();
            manager.ResetDestroyables();
            SceneManager.LoadScene("StartMenu");
            Time.timeScale = 1f;
        }
    }
}
