/*
 * When the player touches it, it saves data, sets the restart point here, optionally saves the
 * destroyables, adds its own ID number to them when it has one, and removes itself.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    ManagerScript manager;
    ID id;

    public bool saveDestroyables = true;

    private void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        id = GetComponent<ID>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            manager.SalvarDados();
            Save.restartPoint = transform.position;

            if (saveDestroyables)
                manager.SalveDestroyables();

            if(id != null)
                manager.AddObjectToDestroyables(id.number);

            Destroy(this.gameObject);
        }
    }
}
