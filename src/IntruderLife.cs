using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Life bar of the intruder; the parts that carry ThisTarget lower it. At zero the intruder dies.
/// </summary>
public class IntruderLife : MonoBehaviour
{
    public float life;
    public Slider healthSlider;
    public GameObject dieEffect;
    bool die;

    void Start()
    {
        healthSlider.maxValue = life;
        healthSlider.value = life;
    }

    public void TakeDamageinLife(float damage)
    {
        life -= damage;
        healthSlider.value = life;
        if (life <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        if (die)
        {
            return;
        }
        die = true;
        FindObjectOfType<AudioManager>().Play("UgreDie");
        Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
