/*
 * Pulses this object's own material instance toward half-white and back forever, and draws a red
 * sphere of radius 5 in the editor while the static flag show is true.
 */
using UnityEngine;
using DG.Tweening;
public class Pai : MonoBehaviour {
    
    public Material mat;
    static bool show = true;
	void Start () {
        mat = GetComponent<Renderer>().material;
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	void Update () {
	}
    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 5);
        }
    }
}
