using UnityEngine;
using UnityEngine.UI;

public class ParkInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public Image bar;
	/// <summary>
	/// t is the fill fraction, 0 empty to 1 full, as ParkArea passes time/completeTime.
	/// </summary>
	public void SetBar(float t){
		bar.fillAmount = t;
	}
}
