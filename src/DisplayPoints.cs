/*
 * In replay or tutorial, hides the target-points object and shifts the points display one unit
 * right.
 */
using UnityEngine;

public class DisplayPoints : MonoBehaviour
{
    public GameObject points;
    public GameObject targetPoints;

    void Start()
    {
        if (Prefs.IsReplay || Prefs.Get(Prefs.Type.Selection) == (int)Prefs.LevelType.Tutorial)
        {
            targetPoints.SetActive(false);
            points.transform.position += new Vector3(1, 0);
        }
    }
}
