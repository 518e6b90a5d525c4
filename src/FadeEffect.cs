/*
 * Runs a fade on its own object: alpha climbs to one over half the given time, the target gets the
 * message once, alpha holds for holdTime, then falls over the other half and the object is
 * destroyed. DoFade(2, t, m, 0.5) rises over one second, holds half a second and falls over one.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {
	public float alpha;
	public float fadeTime;
	public float holdTime;
	public GameObject target;
	public string message;
	float timer;
	bool covered;

	public static FadeEffect DoFade(float time, GameObject target, string message, float holdTime)
	{
		FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
		fade.fadeTime = time / 2;
		fade.target = target;
		fade.message = message;
		fade.holdTime = holdTime;
		return fade;
	}

	void Update () {
		timer += Time.deltaTime;
		if (!covered) {
			alpha = fadeTime > 0 ? Mathf.Clamp01(timer / fadeTime) : 1;
			if (alpha >= 1) {
				covered = true;
				timer = 0;
				if (target)
					target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		} else if (timer >= holdTime) {
			alpha = fadeTime > 0 ? 1 - Mathf.Clamp01((timer - holdTime) / fadeTime) : 0;
			if (alpha <= 0)
				Destroy(gameObject);
		}
	}
}
