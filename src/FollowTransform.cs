/*
 * Each frame copies a target's world position onto this object and, when faceForward is set, its
 * forward direction; Start caches the transform before Update uses it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;
    public FollowTransform() {}
    public virtual void Start() => this.thisTransform = this.transform;

    public virtual void Update()
    {
        this.thisTransform.position = this.targetTransform.position;
        if (this.faceForward) this.thisTransform.forward = this.targetTransform.forward;
    }
}
