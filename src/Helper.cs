/*
 * Static helpers for camera code: wrapping and clamping an angle, and finding the four corners of
 * a rectangle the size of the near clip plane.
 */
using UnityEngine;
public static class Helper
{
    /// <summary>
    /// Steps by 360 until the angle lies within -360..360, then clamps: 725 becomes 365, then 5,
    /// which stays 5 when clamped to -40..80.
    /// </summary>
    public static float ClamAngle(float angle, float min, float max)
    {
        while (angle < -360 || angle > 360)
        {
            if (angle < -360) angle += 360;
            if (angle > 360) angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }
    public static Helper.ClipPlanePoints ClipPlaneAtNear(Vector3 pos)
    {
        var clipPlanePoints = new Helper.ClipPlanePoints();
        // Without a main camera, every corner comes back as the zero vector.
        if (Camera.main == null)
            return clipPlanePoints;

        var transform = Camera.main.transform;
        // Half extents of the near plane: field of view 60 and near 0.3 give height 0.3 × tan 30°
        // ≈ 0.17, and aspect 16:9 gives width ≈ 0.31.
        var halfFOV = Camera.main.fieldOfView / 2 * Mathf.Deg2Rad;
        var aspect = Camera.main.aspect;
        var distance = Camera.main.nearClipPlane;
        var height = distance * Mathf.Tan(halfFOV);
        var width = height * aspect;
        // Corners are offsets from pos along the camera's own axes, pushed forward by the near
        // distance, so pos need not be the camera position.
        clipPlanePoints.LowerRight = pos + transform.right * width;
        clipPlanePoints.LowerRight -= transform.up * height;
        clipPlanePoints.LowerRight += transform.forward * distance;
        clipPlanePoints.LowerLeft = pos - transform.right * width;
        clipPlanePoints.LowerLeft -= transform.up * height;
        clipPlanePoints.LowerLeft += transform.forward * distance;
        clipPlanePoints.UpperRight = pos + transform.right * width;
        clipPlanePoints.UpperRight += transform.up * height;
        clipPlanePoints.UpperRight += transform.forward * distance;
        clipPlanePoints.UpperLeft = pos - transform.right * width;
        clipPlanePoints.UpperLeft += transform.up * height;
        clipPlanePoints.UpperLeft += transform.forward * distance;
        return clipPlanePoints;
    }
}
