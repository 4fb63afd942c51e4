/*
 * Shows one entry of list at a time, chosen by number keys 1 to 6; index 0 shows at start.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public GameObject[] list;
    private int lastKey, newLastKey;

    void Start()
    {
        EnableOne();
    }

    void EnableOne()
    {
        for (int i = 0; i < list.Length; i++)
        {
            if (i == lastKey)
                list[i].SetActive(true);
            else
                list[i].SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Alpha1))
            newLastKey = 0;
        if (Input.GetKey(KeyCode.Alpha2))
            newLastKey = 1;
        if (Input.GetKey(KeyCode.Alpha3))
            newLastKey = 2;
        if (Input.GetKey(KeyCode.Alpha4))
            newLastKey = 3;
        if (Input.GetKey(KeyCode.Alpha5))
            newLastKey = 4;
        if (Input.GetKey(KeyCode.Alpha6))
            newLastKey = 5;

        // Only a changed choice re-runs EnableOne. If several keys are held, the highest number
        // wins because its check runs last. A key beyond the length of list leaves every entry
        // inactive.
        if (newLastKey != lastKey)
        {
            lastKey = newLastKey;
            EnableOne();
        }
    }
}
