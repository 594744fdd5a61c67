/*
 * A chest hit by bullet particles loses life until it opens, and three seconds later freezes time,
 * shows the reward, and grants a yellow item and 100 points. NextScene sets time back to 1,
 * records the current scene as a finished bonus stage and loads the configured scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bau : MonoBehaviour
{
    public float life;
    public string scene;
    public GameObject recompensa;
    public Gatinho gatinho;

    bool feito;
    Animator anim;
    Enemy_Popup popup;
    ManagerScript manager;

    void Start()
    {
        // If this scene is already recorded as a bonus stage, the chest is removed, so its reward
        // is given only once per stage.
        if(Save.bonusStages.Contains(SceneManager.GetActiveScene().name)) 
            Destroy(gameObject);

        anim = GetComponent<Animator>();
        manager = FindObjectOfType<ManagerScript>();
        feito = false;
    }

    void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Bullet")
        {
            // While life is above 1 a hit subtracts damage, and opens the chest if that takes life
            // to 0 or below; a hit arriving at 1 or below opens the chest instead.
            if(life > 1)
                TakeDamage(col.GetComponent<Bullet>().damage);
            else
                Die();
        }
    }

    void TakeDamage(float damage)
    {
        life -= damage;
        if(life <= 0) Die();
    }

    void Die()
    {
        anim.SetBool("Open", true);
        Invoke("AddYellowHeart", 3);
    }

    private void AddYellowHeart()
    {
        // Each later open schedules another call, and feito keeps the reward from being granted
        // more than once.
        if (feito) return;

        Time.timeScale = 0;
        recompensa.SetActive(true);
        gatinho.despause = true;
        manager.gatinhoItemInflict = "Amarelo";
        manager.pontos += 100;
        feito = true;
    }

    private void NextScene()
    {
        Time.timeScale = 1;
        
        if (scene != string.Empty)
        {
            manager.SalvarDados();
            manager.SalvarBonusStage(SceneManager.GetActiveScene().name);
            SceneManager.LoadScene(scene);
        }
    }
}
