/*
 * Shakes one camera through static state. Start stores the camera and its rest pose, and the
 * static Shake call starts or strengthens a shake. Update adds random x and y offsets each frame
 * until shakeTime passes 1, about duration seconds later, then restores the pose. Shake uses cam
 * right away, so a Start must have run before any call.
 */
using UnityEngine;

public class shakeManager : MonoBehaviour {

	public static Vector3 originalTransform;
	public static Quaternion originRotation;
	public static Transform cam = null;
	public Transform cameraObject;
	public static bool start_shake;
	public static float shakeTime;
	public static float elapsed;
	public static float  randomX;
	public static float  randomY;
	public static float duration;
	public static float magnitude;

	void Start () {
		cam = cameraObject;
		originalTransform = cam.localPosition;
		originRotation = cam.localRotation;
	}

	void Update () {
		if(start_shake){
			if (shakeTime <= 1.0f){
				shakeTime += Time.deltaTime/duration;
				elapsed += Time.deltaTime;

				float percentComplete = elapsed / duration;
				// Full strength for the first 75% of the duration, then a linear fade; for
				// example, at 87.5% the factor is 1 - (3.5 - 3) = 0.5.
				float currentMagnitude = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

				randomX = UnityEngine.Random.Range (-magnitude, magnitude) * currentMagnitude;
				randomY = UnityEngine.Random.Range (-magnitude, magnitude) * currentMagnitude;

				cam.localPosition = new Vector3(originalTransform.x + randomX,originalTransform.y + randomY,originalTransform.z);
			}else{
				cam.localPosition = originalTransform;
				cam.localRotation = originRotation;
				start_shake = false;
				shakeTime = 0;
				elapsed = 0;
			}
		}
	}

	public static void Shake(float amount, float dur){
		cam.localPosition = originalTransform;

		// The timers restart on every call, so a repeated shake begins again at full strength.
		shakeTime = 0;
		elapsed=0;

		// A shake already running keeps the stronger and longer of the two.
		if(start_shake){
			if(duration<dur){
				duration = dur;
			}
			if(magnitude<amount){
				magnitude = amount;
			}
		}else{
			magnitude = amount;
			duration = dur;
			start_shake = true;
		}
	}
}
