using UnityEngine;

/// <summary>
/// Keeps the camera distance behind and height above target, looking at it. The level's scripts
/// switch the target by message: SetTar to tar, SetTarfor5 to tarfor5, SetTar2 to tar2.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public Transform tar;
	public Transform tar2;
	public Transform tarfor5;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}

	void SetTar()
	{
		target = tar;
	}

	void SetTarfor5()
	{
		target = tarfor5;
	}

	void SetTar2()
	{
		target = tar2;
	}
}
