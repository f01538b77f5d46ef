/*
 * Treats any collision with an object not tagged base as failure: it spawns explosion_Prefab here,
 * sends dis upward from the Player-tagged object, then shows dialogFail after one second and
 * freezes time.
 */
using UnityEngine;
using System.Collections;

public class detection : MonoBehaviour {
	public GameObject explosion_Prefab;
	public GameObject dialogFail;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		if (col.collider.gameObject.tag != "base") {
			Debug.Log(" " + col.collider.name);
			Instantiate (explosion_Prefab, transform.position, transform.rotation);
			GameObject.FindWithTag ("Player").SendMessageUpwards ("dis");
			StartCoroutine ("levelfailed");
		}

	}
	IEnumerator levelfailed(){
		yield return new WaitForSeconds(1);
		dialogFail.SetActive (true);
		Time.timeScale = 0;
	}

}
