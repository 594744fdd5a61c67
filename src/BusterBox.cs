/*
 * Fires the two buster slots while keys 1 and 2 are held, and puts a newly granted buster into the
 * first free slot, doing nothing when both are full. FinalizeItem drops each used slot's entry
 * from the manager's busters list.
 */
using UnityEngine;

public class BusterBox : MonoBehaviour
{
    public BusterItem item1;
    public BusterItem item2;

    private void Update()
    {
        if (Input.GetKey(KeyCode.Alpha1))
            item1.Click();

        if (Input.GetKey(KeyCode.Alpha2))
            item2.Click();
    }

    public void Refresh(int index)
    {
        if (item1.equiped && !item2.equiped)
            item2.Refresh(index);
        else if (!item1.equiped)
            item1.Refresh(index);
    }

    public void FinalizeItem()
    {
        if (item1.utilizou)
            item1.RemoveEffect();

        if (item2.utilizou)
            item2.RemoveEffect();
    }
}
