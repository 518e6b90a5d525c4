/*
 * Applies adjustValue once to this transform's position, rotation or scale through CurrentValue.
 * It can add, multiply per axis, divide per axis or replace the value. Adjust stores the value it
 * replaced, so UndoLastAdjust can swap it back.
 */
using UnityEngine;

public class TransformAdjust : MonoBehaviour {

    public TransformProperties targetProperties;
    public TransformAdjustCalculation targetCaculation;
    public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;

    public Vector3 adjustValue;


    /// <summary>
    /// Holds the value from before the last Adjust; undo swaps it with the current value, so a
    /// second undo reapplies the change.
    /// </summary>
    private Vector3 oldValue = Vector3.zero;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    [ContextMenu("Adjust")]
    public void Adjust() {
        oldValue = CurrentValue;
        Vector3 newValue;
        if (targetCaculation == TransformAdjustCalculation.add) {
            newValue = adjustValue + oldValue;
            CurrentValue = newValue;

        } else if (targetCaculation == TransformAdjustCalculation.multiply) {
            newValue.x = oldValue.x * adjustValue.x;
            newValue.y = oldValue.y * adjustValue.y;
            newValue.z = oldValue.z * adjustValue.z;
            CurrentValue = newValue;

        } else if (targetCaculation == TransformAdjustCalculation.Divide) {
            newValue = oldValue;
            if (Mathf.Abs(adjustValue.x) > float.Epsilon) {
                newValue.x = oldValue.x / adjustValue.x;
            }

            if (Mathf.Abs(adjustValue.y) > float.Epsilon) {
                newValue.y = oldValue.y / adjustValue.y;
            }

            if (Mathf.Abs(adjustValue.z) > float.Epsilon) {
                newValue.z = oldValue.z / adjustValue.z;
            }
            CurrentValue = newValue;
        } else if (targetCaculation == TransformAdjustCalculation.SetValue) {
            newValue = adjustValue;
            CurrentValue = newValue;
        }
    }

    [ContextMenu("UndoLastAdjust")]
    public void UndoLastAdjust() {
        Vector3 tempValue = CurrentValue;
        CurrentValue = oldValue;
        oldValue = tempValue;
    }


    /// <summary>
    /// Self and Local both map to local properties, and any other space maps to world ones; scale
    /// goes through localScale whatever the space. Rotation is read as Euler angles and written
    /// back with Quaternion.Euler.
    /// </summary>
    public Vector3 CurrentValue {
        get {
            if (targetProperties == TransformProperties.Position) {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    return this.transform.localPosition;
                } else {
                    return this.transform.position;
                }
            } else if (targetProperties == TransformProperties.Rotaition) {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    return this.transform.localRotation.eulerAngles;
                } else {
                    return this.transform.rotation.eulerAngles;
                }
            } else {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    return this.transform.localScale;
                } else {
                    return this.transform.localScale;
                }

            }
        }
        set {
            if (targetProperties == TransformProperties.Position) {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    this.transform.localPosition = value;
                } else {
                    this.transform.position = value;
                }
            } else if (targetProperties == TransformProperties.Rotaition) {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    this.transform.localRotation = Quaternion.Euler(value);

                } else {
                    this.transform.rotation = Quaternion.Euler(value);
                }
            } else {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
                    this.transform.localScale = value;
                } else {
                    this.transform.localScale = value;
                }

            }
        }
    }


}
