/*
 * Spins this object around the world up axis at one degree per second.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public Rotate() {}
    public virtual void Start() {}
    public virtual void Update() => this.transform.Rotate(Vector3.up * Time.deltaTime, Space.World);
}
