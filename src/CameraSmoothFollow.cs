using UnityEngine;

/// <summary>
/// Keeps the map camera distance behind its target, along the target's forward, and height above it.
/// </summary>
[System.Serializable]
public class CameraSmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 0;
	public float height = 10;
	public float damping = 5;
	
	void LateUpdate(){
		Vector3 destino = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, destino, damping * Time.deltaTime);
	}
}
