// Stand-in for the analytics client that Analytics.gua holds: it records and logs each item
// instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsClient
{
    public readonly List<string> items = new List<string>();

    public void addItemName(string name)
    {
        items.Add(name);
        Debug.Log("analytics: " + name);
    }
}
