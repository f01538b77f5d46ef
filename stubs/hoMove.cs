// Stand-in for the waypoint walker that moves a civilian: walks its object from point to point,
// round and round, at speed units a second of scaled time.
using System.Collections;
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 1;

	void Start()
	{
		StartCoroutine(Walk());
	}

	IEnumerator Walk()
	{
		int i = 0;
		while (true)
		{
			Vector3 d = waypoints[i].position - transform.position;
			float step = speed * Time.deltaTime;
			if (d.magnitude <= step)
			{
				transform.position = waypoints[i].position;
				i = (i + 1) % waypoints.Length;
			}
			else transform.position = transform.position + d.normalized * step;
			yield return null;
		}
	}
}
