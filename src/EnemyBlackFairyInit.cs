/*
 * Enables the collider half a second after Start, then removes itself; until then, each frame pins
 * sprite depth and z at -8.
 */
using UnityEngine;

public class EnemyBlackFairyInit : MonoBehaviour {
	void Start() {
		Invoke("Init", 0.5f);
	}
	
	public void Init() {
		gameObject.collider.enabled = true;
		Destroy(this);
	}
	
	void Update() {
		gameObject.GetComponent<OTSprite>().depth = -8;
	
		Vector3 newPos = transform.position;
		newPos.z = -8;
		transform.position = newPos;
	}
}
