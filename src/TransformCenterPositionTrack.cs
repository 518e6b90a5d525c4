/*
 * Moves centerTransform to the centre of the axis-aligned box around the positions of all itemList
 * transforms. This happens at Start and every frame while autoTrack is set; an empty list leaves
 * it where it is.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransformCenterPositionTrack : MonoBehaviour {
    private delegate float compareFunction(float a, float b);
    public bool autoTrack = true;
    public Transform centerTransform;
    public Vector3 position;
    public List<Transform> itemList = new List<Transform>();

    public void Reset() {
        centerTransform = transform;
    }

    // Use this for initialization
    void Start() {
        if (autoTrack) {
            TrackCenterPosition();
        }
    }

    // Update is called once per frame
    void Update() {
        if (autoTrack) {
            TrackCenterPosition();
        }
    }

    [ContextMenu("TrackCenterPosition")]
    public void TrackCenterPosition() {
        if (itemList.Count > 0) {
            // The extreme start values let the first item set both corners. Example: items at
            // (0,0,0), (4,2,0) and (2,6,0) give the box (0,0,0)-(4,6,0) and the centre (2,3,0),
            // not the average (2,2.67,0).
            Vector3 min = Vector3.one * float.MaxValue;
            Vector3 max = -Vector3.one * float.MaxValue;
            for (int i = 0; i < itemList.Count; i++) {
                min = ClampPosition(min, itemList[i].transform.position, Mathf.Min);
                max = ClampPosition(max, itemList[i].transform.position, Mathf.Max);
            }
            position = (min + max) / 2;
            centerTransform.position = position;
        }
    }

    private Vector3 ClampPosition(Vector3 current, Vector3 position, compareFunction compare) {
        current.x = compare(current.x, position.x);
        current.y = compare(current.y, position.y);
        current.z = compare(current.z, position.z);
        return current;
    }
}
