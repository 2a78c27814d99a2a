/*
 * Shoot spawns the prefab at this object's position and rotation, then sets speed to five times
 * power and the scheibe1 transform on its Bullet component, which the prefab must carry.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Shooter : MonoBehaviour
{
    public Transform prefab;
    public Transform scheibe1;
    public Shooter() {}
    public virtual void Start() {}
    public virtual void Update() {}

    public virtual void Shoot(float power)
    {
        Transform bullet = (Transform) UnityEngine.Object.Instantiate(this.prefab, this.transform.position, this.transform.rotation);
        ((Bullet) bullet.gameObject.GetComponent(typeof(Bullet))).speed = power * 5;
        ((Bullet) bullet.gameObject.GetComponent(typeof(Bullet))).scheibe = this.scheibe1;
    }
}
