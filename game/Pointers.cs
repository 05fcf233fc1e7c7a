/*
 * Spins its object about its local up axis by speed degrees each frame.
 */
using UnityEngine;
using System;

[Serializable]
public class Pointers : MonoBehaviour
{
    public int speed = 1;
    public virtual void Update()
    {
        transform.Rotate(Vector3.up * speed);
    }

    public virtual void Main()
    {
    }
}
