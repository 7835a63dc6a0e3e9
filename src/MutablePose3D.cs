using UnityEngine;

/// <summary>
/// Exposes the protected setters of Pose3D publicly, so a single pose can be updated in place.
/// </summary>
public class MutablePose3D : Pose3D {
  public MutablePose3D() : base() {}

  new public void Set(Vector3 position, Quaternion orientation) {
    base.Set(position, orientation);
  }

  new public void Set(Matrix4x4 matrix) {
    base.Set(matrix);
  }

  public void SetRightHanded(Matrix4x4 matrix) {
    Set(flipZ * matrix * flipZ);
  }
}
