/*
 * Charge meter that fills over time toward 100% and drives a fill image, a percentage text and the
 * audio pitch. Once full, it fires a shot every 0.3 s. Ice status slows the fill and plays the
 * charge effects. Ice bullets lower the charge and Fire bullets raise it. StopCharge freezes it
 * all by making Update return early.
 */
using UnityEngine;
using UnityEngine.UI;

public class NaveCaida : MonoBehaviour
{

    public Image imagem;
    public Text text;

    /// <summary>
    /// Seconds to fill from 0 to 1; under Ice, 50 is added, so 80 becomes 130.
    /// </summary>
    public int valor = 80;

    public ParticleSystem charge;
    public GameObject shot;
    public Transform shotSpawner;

    Enemy_Effect effect;
    AudioSource som;

    float value;
    float shotDelay;

    bool stop;

    private void Start()
    {
        effect = GetComponent<Enemy_Effect>();
        som = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (stop)
        {
            return;
        }

        int addIce = effect.status == "Ice" ? 50 : 0;

        // Adds only while value is at most 1, so the last frame can push it slightly past 1.
        if (value <= 1)
        {
            value += Time.deltaTime / (valor + addIce);
        }

        if (shotDelay > 0)
        {
            shotDelay -= Time.deltaTime;
        }

        if (effect.status == "Ice")
        {
            charge.Play();
            if (!som.isPlaying) som.Play();
        }

        // Pitch rises from 3 when empty to 4 when full, and volume from 0.3 to 0.8.
        som.pitch = value + 3;
        som.volume = 0.3f + (value/2);

        imagem.fillAmount = value;
        // For example, a value of 0.456 shows "46%".
        text.text = (value * 100).ToString("F0") + "%";

        // Once full, Shot runs every frame, and shotDelay limits spawning to one shot per 0.3 s.
        if (value >= 1)
        {
            Shot();
        }
    }

    private void Shot()
    {
        charge.Stop();
        som.Stop();

        if (shotDelay <= 0)
        {
            Instantiate(shot, shotSpawner.position, Quaternion.identity);
            shotDelay = 0.3f;
        }
    }

    void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Bullet")
        {
            if (col.GetComponent<Bullet>().type == "Ice")
            {
                // Each Ice particle hit removes 0.8%, clamped at 0; Fire hits add the same amount,
                // clamped at 1.
                value -= 0.008f;
                if (value < 0)
                {
                    value = 0;
                }
            }
            else
            if (col.GetComponent<Bullet>().type == "Fire")
            {
                value += 0.008f;
                if (value > 1)
                {
                    value = 1;
                }
            }
        }
    }

    void GetValueOnValue(float val)
    {
        value = val;
    }

    void StopCharge()
    {
        charge.Stop();
        stop = true;
    }
}
