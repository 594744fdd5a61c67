using UnityEngine;
using TMPro;

public class BonusBox : MonoBehaviour
{
    public TextMeshProUGUI text;
    public GameObject button;

    private Animator anim;
    private bool m_active;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Atualizar(int bonus)
    {
        // When already shown, the BonusBar animation restarts at 15% of its length instead of from
        // the start.
        if (gameObject.activeSelf)
            anim.Play("BonusBar", -1, 0.15f);

        gameObject.SetActive(true);
        text.text = bonus.ToString() + "%";

        // converting folds bonus into one 100-point band: 150 gives 50, 250 gives 50.
        float converting = bonus;
        if (converting > 100 && converting <= 200)
            converting = bonus - 100;

        if (converting > 200)
            converting = bonus - 200;

        // The flag clears once bonus leaves 100 or 200, so reaching 100 or 200 again shows the
        // button again, and staying there does not.
        if (m_active)
        {
            if (bonus != 100 && bonus != 200)
                m_active = false;
        }

        if (bonus == 100 || bonus == 200)
            if (!m_active)
            {
                m_active = true;
                button.SetActive(true);
                // The special sound starts only if not already playing.
                if (!FindObjectOfType<AudioManager>().Playing("Especial"))
                    FindObjectOfType<AudioManager>().Play("Especial");
            }
    }

    public void Dispose()
    {
        gameObject.SetActive(false);
    }
}
