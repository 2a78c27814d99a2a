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
        // Circumference from the collider's x extent as radius, e.g. 0.5 gives about 3.14.
        this.circ = 6.2831855f * ((Component) this).GetComponent<Collider>().bounds.extents.x;
        this.previousPosition = ((Component) this).transform.position;
    }

    public virtual void Update()
    {
        // Tilting along device y pushes along world x; tilting along x pushes along z.
        this.tilt.x = -Input.acceleration.y;
        this.tilt.z = Input.acceleration.x;
        ((Component) this).GetComponent<Rigidbody>().AddForce(this.tilt * this.speed * Time.deltaTime);
    }

    public virtual void LateUpdate()
    {
        Vector3 a = ((Component) this).transform.position - this.previousPosition;
        // Perpendicular axis so the ball turns the way it moved; one circumference gives 360
        // degrees.
        a = new Vector3(a.z, (float) 0, -a.x);
        ((Component) this).transform.Rotate(a / this.circ * (float) 360, Space.World);
        this.previousPosition = ((Component) this).transform.position;
    }
}
