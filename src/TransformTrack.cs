/*
 * Copies position and rotation from target transforms onto the current ones every Update, per
 * axis, in local or world space. Each half runs only when both of its transforms are set.
 */
using UnityEngine;

public class TransformTrack : MonoBehaviour {
    /// <summary>
    /// Scratch holding the current value, shared by the position and rotation steps.
    /// </summary>
    public Vector3 tempValue;
    public Vector3 trackPositionFlag = Vector3.one;
    public Transform targetTrackPositionTransform;
    public Transform currentPositionTransform;
    public Vector3 targetPositionValue;
    public bool trackPositionUseLocalSpace;
    public Vector3 trackRotationFlag = Vector3.one;
    public Transform targetTrackRotationTransform;
    public Transform currentRotationTransform;
    public Vector3 targetRotaitionValue;
    public bool trackRotationUseLocalSpace;

    public void Reset() {
        currentPositionTransform = transform;
        currentRotationTransform = transform;
    }

    public void Update() {
        TrackInfo();
    }


    [ContextMenu("TrackInfo")]
    public void TrackInfo() {
        if (currentPositionTransform != null && targetTrackPositionTransform != null) {
            if (trackPositionUseLocalSpace) {
                targetPositionValue = targetTrackPositionTransform.localPosition;
                tempValue = currentPositionTransform.localPosition;
                targetPositionValue = GetTargetValue(targetPositionValue, tempValue, trackPositionFlag);
                currentPositionTransform.localPosition = targetPositionValue;
            } else {
                targetPositionValue = targetTrackPositionTransform.position;
                tempValue = currentPositionTransform.position;
                targetPositionValue = GetTargetValue(targetPositionValue, tempValue, trackPositionFlag);
                currentPositionTransform.position = targetPositionValue;
            }
        }

        if (currentRotationTransform != null && targetTrackRotationTransform != null) {
            // Rotation flags act on Euler angles, so per-axis copying combines angle components
            // from the two transforms before Quaternion.Euler rebuilds the rotation.
            if (trackRotationUseLocalSpace) {
                targetRotaitionValue = targetTrackRotationTransform.localRotation.eulerAngles;
                tempValue = currentRotationTransform.localRotation.eulerAngles;
                targetRotaitionValue = GetTargetValue(targetRotaitionValue, tempValue, trackRotationFlag);
                currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
            } else {
                targetRotaitionValue = targetTrackRotationTransform.rotation.eulerAngles;
                tempValue = currentRotationTransform.rotation.eulerAngles;
                targetRotaitionValue = GetTargetValue(targetRotaitionValue, tempValue, trackRotationFlag);
                currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
            }
        }
    }

    /// <summary>
    /// A flag axis above zero takes the target component times the flag, and zero or below keeps
    /// the current component. Example: flag (1, 0, 2), target (3, 5, 4) and current (9, 9, 9) give
    /// (3, 9, 8).
    /// </summary>
    static private Vector3 GetTargetValue(Vector3 target, Vector3 source, Vector3 flag) {
        target.x = flag.x > 0 ? target.x * flag.x : source.x;
        target.y = flag.y > 0 ? target.y * flag.y : source.y;
        target.z = flag.z > 0 ? target.z * flag.z : source.z;
        return target;
    }
}
