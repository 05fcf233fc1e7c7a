/*
 * Each frame rotates the object by speed degrees about its local up axis.
 */
using UnityEngine;

[System.Serializable]
public class Spin : MonoBehaviour
{
    public float speed;
    public Spin() => speed = 1;
    public void Update() => transform.Rotate(Vector3.up * speed);
}
