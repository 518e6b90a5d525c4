/*
 * Picks a random per-axis adjustValue between randomStartValue and randomEndValue and applies it
 * with the inherited Adjust, once at Start and again on each RandomValue call.
 */
using UnityEngine;

public class TransformAdjustRandom : TransformAdjust {
    public Vector3 randomStartValue;
    public Vector3 randomEndValue;

    // Use this for initialization
    void Start() {
        RandomValue();
    }

    [ContextMenu("RandomValue")]
    public void RandomValue() {
        adjustValue = new Vector3(Random.Range(randomStartValue.x, randomEndValue.x), Random.Range(randomStartValue.y, randomEndValue.y), Random.Range(randomStartValue.z, randomEndValue.z));
        Adjust();
    }
}
