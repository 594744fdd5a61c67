/*
 * Activates the timeline object at index Save.saveNumber on start; that number must be a valid
 * index into m_timelines.
 */
using UnityEngine;

public class SaveTimelinesActive : MonoBehaviour
{
    public GameObject [] m_timelines;

    void Start()
    {
        m_timelines[Save.saveNumber].SetActive(true);
    }
}
