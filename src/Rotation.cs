using UnityEngine;

/// <summary>
/// Spins its own transform by speed, in degrees a second about each axis.
/// </summary>
public class Rotation : MonoBehaviour
{
	public Vector3 speed;

	void Update()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
}
