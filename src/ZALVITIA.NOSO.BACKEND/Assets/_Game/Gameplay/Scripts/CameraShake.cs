/*
 * Offsets the object from its Awake position along a figure-eight path. The x offset follows a
 * sine at the set frequency and the y offset one at twice that frequency, each scaled by
 * amplitude; time advances only through _Update.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Vector2 amplitude;

	public float frequency;

	private Vector3 initialPosition;

	private float timer;

	private void Awake()
	{
		this.initialPosition = base.transform.localPosition;
	}

	public void _Update(float deltaTime)
	{
		this.timer += deltaTime;
		float angle = this.timer * this.frequency * 2f * Mathf.PI;
		base.transform.localPosition = this.initialPosition + new Vector3(this.amplitude.x * Mathf.Sin(angle), this.amplitude.y * Mathf.Sin(2f * angle), 0f);
	}
}
