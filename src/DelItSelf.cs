/*
 * Raises this object by 0.1 units along its local y axis every frame, so its speed depends on the
 * frame rate.
 */
using UnityEngine;

public class DelItSelf : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, transform.localPosition.z);
    }
}
