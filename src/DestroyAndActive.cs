/*
 * Waits until every object in destroyables is gone. It then activates each object in m_actives and
 * destroys its own game object.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestroyAndActive : MonoBehaviour
{

    public GameObject[] m_actives;
    public List<GameObject> destroyables = new List<GameObject>();

    private void Update()
    {
        // Destroyed Unity objects compare equal to null, so this removes them. A list that is
        // empty from the start triggers on the first frame.
        destroyables.RemoveAll (GameObject => GameObject == null);
        
        if(destroyables.Count == 0){
            foreach(GameObject active in m_actives){
                // A missing entry is logged and skipped, so the remaining objects still activate.
                try
                {
                    active.SetActive(true);
                }
                catch
                {
                    Debug.Log("Destroy and Active não encontrou o objeto para ativar");
                }
            }
            Destroy(gameObject);
        }
    }

}
