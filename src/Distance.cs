using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Endless run's distance box: the metres the player has gone right since the scene started.
/// </summary>
public class Distance : MonoBehaviour
{
    public Text text;
    [HideInInspector]
    public float distance;
    Transform player;
    float inicio;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        inicio = player.position.x;
    }

    void Update()
    {
        if (player.position.x - inicio > distance)
        {
            distance = player.position.x - inicio;
        }
        text.text = distance.ToString("F0") + " m";
    }
}
