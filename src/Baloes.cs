/*
 * On start, reads the coin count from ManagerScript and schedules speech balloons. Above 150
 * coins, a coins balloon appears after one second and one of two other balloons, picked at random,
 * appears after 1.4 seconds. At exactly zero coins, a story balloon appears instead.
 */
using UnityEngine;

public class Baloes : MonoBehaviour
{
    public GameObject balaoMoedas;
    public GameObject balaoHistoria;
    public GameObject balaoOn1;
    public GameObject balaoOn2;

    private void Start()
    {
        if (FindObjectOfType<ManagerScript>().moedas > 150)
        {
            Invoke("OpenBaloonMoedas", 1f);
            // Random.Range with int bounds excludes the maximum, so this yields only 0 or 1.
            int random = Random.Range(0, 2);
            if (random == 0)
                Invoke("OpenBaloonOn2", 1.4f);
            else if (random == 1)
                Invoke("OpenBaloonOn1", 1.4f);
        }

        if (FindObjectOfType<ManagerScript>().moedas == 0)
        {
            Invoke("OpenBaloonHistoria", 1f);
        }
    }

    public void OpenBaloonMoedas()
    {
        balaoMoedas.SetActive(true);
    }

    public void OpenBaloonHistoria()
    {
        balaoHistoria.SetActive(true);
    }

    public void OpenBaloonOn1()
    {
        balaoOn1.SetActive(true);
    }

    public void OpenBaloonOn2()
    {
        balaoOn2.SetActive(true);
    }
}
