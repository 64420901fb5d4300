/*
 * Moves a car by translating and rotating its transform directly every frame, with no wheel
 * physics, from the keyboard axes or sideways device tilt. Holding and then releasing R rotates it
 * 180 degrees about its forward axis.
 */
using UnityEngine;

[System.Serializable]
public class MoveCarOld : MonoBehaviour {
	public float moveSpeed = 10f, turnSpeed = 50;
	private bool restoreCar;
	
	void Start () {

	} 
	
	void Update() {
		transform.rigidbody.centerOfMass = Vector3.down;
		
		if(Input.GetKey(KeyCode.R))
			restoreCar = true;
		else
			if(restoreCar){
				restoreCar = false;
				transform.Rotate(Vector3.forward, -180);
			}

		if(Input.GetAxis("Vertical") > 0){
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
		if(Input.GetAxis("Vertical") < 0){
			transform.Translate(Vector3.forward * -moveSpeed * Time.deltaTime);
		}

		// Positive y tilt beyond 0.1 turns left, and negative y tilt turns right.
		if(Input.GetAxis("Horizontal") < 0 || Input.acceleration.y > 0.1f){
			transform.Rotate(Vector3.up, -turnSpeed * Time.deltaTime);
		}
		if(Input.GetAxis("Horizontal") > 0 || Input.acceleration.y < -0.1f){
			transform.Rotate(Vector3.up, turnSpeed * Time.deltaTime);
		}
	}
	
	void OnGUI(){
		GUI.Box(new Rect(10, 200, 200, 60), "F1Game android v1.1.1");
	}
}
