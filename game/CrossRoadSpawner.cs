/*
 * Spawns a random traffic prefab at the spawner's position on a timer, and stops once the race
 * ends by crash or water.
 */
using UnityEngine;
using System;

[Serializable]
public class CrossRoadSpawner : MonoBehaviour
{
    public GameObject[] Traffic;
    public int TrafficNumber = 2;
    private int number;
    public int DelayStart;
    public int NextSpawn;
    public virtual void SpawnParts()
    {
        // Picks from the first TrafficNumber prefabs, so TrafficNumber must not exceed Traffic's
        // length.
        number = UnityEngine.Random.Range(0, TrafficNumber);
        GameObject TrafficInstance = (GameObject)Instantiate(Traffic[number]);
        TrafficInstance.transform.position = gameObject.transform.position;
    }

    public virtual void Main()
    {
        InvokeRepeating("SpawnParts", DelayStart, NextSpawn);
    }

    public virtual void Update()
    {
        if (Globals.Crashed == 1 || Globals.Water == 1)
            CancelInvoke("SpawnParts");
    }
}
