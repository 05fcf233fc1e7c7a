/*
 * Lays track by spawning a random part every 1.5 seconds and then moving 68.9 units forward on z,
 * so parts are placed 68.9 apart; it stops on crash or water.
 */
using UnityEngine;
using System;

[Serializable]
public class SpawnMaster : MonoBehaviour
{
    public GameObject[] Parts;
    private int number;
    public int NumberOfParts;
    public virtual void SpawnParts()
    {
        number = UnityEngine.Random.Range(0, NumberOfParts);
        Instantiate(Parts[number], gameObject.transform.position, Quaternion.identity);
        Vector3 tempPos = transform.position;
        tempPos.z = tempPos.z + 68.9f;
        transform.position = tempPos;
    }

    public virtual void Main()
    {
        InvokeRepeating("SpawnParts", 0, 1.5f);
    }

    public virtual void Update()
    {
        if (Globals.Crashed == 1 || Globals.Water == 1)
            CancelInvoke("SpawnParts");
    }
}
