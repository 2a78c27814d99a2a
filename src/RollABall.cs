/*
 * Tilting the device pushes the rigidbody, and LateUpdate spins the object by the distance it
 * actually moved, treating it as a sphere whose radius is the collider's x extent.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
    public Vector3 tilt;
    public float speed;
    private float circ;
    private Vector3 previousPosition;
    public RollABall() => this.tilt = Vector3.zero;

    public virtual void Start()
    {
        this.circ = 6.2831855f * this.GetComponent<Collider>().bounds.extents.x;
        this.previousPosition = this.transform.position;
    }

    public virtual void Update()
    {
        this.tilt.x = -Input.acceleration.y;
        this.tilt.z = Input.acceleration.x;
        this.GetComponent<Rigidbody>().AddForce(this.tilt * this.speed * Time.deltaTime);
    }

    public virtual void LateUpdate()
    {
        Vector3 delta = this.transform.position - this.previousPosition;
        // The horizontal axes are swapped to get the roll axis across the motion; moving 0.5 along
        // z with circumference 3.14 rotates about 57 degrees around x.
        delta = new Vector3(delta.z, 0, -delta.x);
        this.transform.Rotate(delta / this.circ * 360, Space.World);
        this.previousPosition = this.transform.position;
    }
}
