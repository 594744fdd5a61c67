using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen hit counter; ManagerScript hides it at the start and each hit shows it again.
/// </summary>
public class HitBox : MonoBehaviour
{
    public Text text;
    int hits;

    public void Refresh()
    {
        gameObject.SetActive(true);
        hits++;
        text.text = hits.ToString();
    }
}
