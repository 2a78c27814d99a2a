/*
 * Drives this object's rotation from the device gyroscope, smoothing it each frame toward the
 * attitude corrected by a reference rotation and offset by the object's starting horizontal
 * heading. Start fixes the heading first, then after half a second with the gyro enabled sets the
 * calibration and the reference from it. Update moves a lowPassFilterFactor share of the way
 * toward the target each frame.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Rotation : MonoBehaviour
{
    public Quaternion cameraBase;
    public Quaternion referanceRotation;
    public Quaternion calibration;
    public float lowPassFilterFactor;
    public Transform player;
    public Rotation()
    {
        this.cameraBase = Quaternion.identity;
        this.referanceRotation = Quaternion.identity;
        this.calibration = Quaternion.identity;
        this.lowPassFilterFactor = 0.2f;
    }

    public virtual void Awake() {}
    public virtual IEnumerator Start()
    {
        Input.compass.enabled = true;
        this.UpdateCameraBaseRotation();
        yield return new WaitForSeconds(0.5f);
        Input.gyro.enabled = true;
        this.UpdateCalibration();
        this.RecalculateReferenceRotation();
    }
    
    public virtual void Update() => this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.cameraBase * this.ConvertRotation(this.referanceRotation * Input.gyro.attitude), this.lowPassFilterFactor);
    public virtual Quaternion ConvertRotation(Quaternion q) => new Quaternion(q.x, q.y, -q.z, -q.w);
    public virtual void UpdateCalibration()
    {
        Vector3 pointing = Input.gyro.attitude * -Vector3.forward;
        // Only the horizontal part of the pointing direction counts, and pointing straight along z
        // leaves zero, which falls back to identity.
        pointing.z = 0;
        if (pointing == Vector3.zero) this.calibration = Quaternion.identity; else this.calibration = Quaternion.FromToRotation(Vector3.up, pointing);
    }
    
    public virtual void UpdateCameraBaseRotation()
    {
        Vector3 heading = this.transform.forward;
        heading.y = 0;
        if (heading == Vector3.zero) this.cameraBase = Quaternion.identity; else this.cameraBase = Quaternion.FromToRotation(Vector3.forward, heading);
    }

    /// <summary>
    /// Undoes a 90 degree turn about x and the calibration, so gyro attitudes are measured from
    /// that reference.
    /// </summary>
    public virtual void RecalculateReferenceRotation() => this.referanceRotation = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.Inverse(this.calibration);
}
