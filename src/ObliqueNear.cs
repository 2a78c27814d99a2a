/*
 * Before each cull, swaps the attached camera's projection for one whose near plane is an oblique
 * clip plane through the plane transform's position, facing world down in camera space. OnPreCull
 * builds that plane and CalculateObliqueMatrix rewrites the projection's third row from it.
 * Boundary just holds a min and max vector, both starting at zero.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Boundary
{
    public Vector2 min;
    public Vector2 max;
    public Boundary()
    {
        this.min = Vector2.zero;
        this.max = Vector2.zero;
    }
}

[Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;
    public ObliqueNear() {}
    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        Vector4 a = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
        Vector4 q = clipPlane * (2f / Vector4.Dot(clipPlane, a));
        // Indices 2, 6, 10 and 14 form the third row in column-major order, so that row becomes
        // the scaled plane minus the fourth row.
        projection[2] = q.x - projection[3];
        projection[6] = q.y - projection[7];
        projection[10] = q.z - projection[11];
        projection[14] = q.w - projection[15];
        return projection;
    }

    public virtual void OnPreCull()
    {
        Matrix4x4 projection = this.GetComponent<Camera>().projectionMatrix;
        Matrix4x4 worldToCamera = this.GetComponent<Camera>().worldToCameraMatrix;
        Vector3 point = worldToCamera.MultiplyPoint(this.plane.position);
        Vector3 normal = worldToCamera.MultiplyVector(-Vector3.up);
        normal.Normalize();
        Vector4 clipPlane = normal;
        clipPlane.w = -Vector3.Dot(normal, point);
        this.GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
    }
}
