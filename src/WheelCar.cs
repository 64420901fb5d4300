/*
 * Spins the wheel meshes each frame at rpm * 6 degrees per second. Both rear meshes share the
 * average rpm of the two rear colliders, so they turn together.
 */
using UnityEngine;

[System.Serializable]
public class WheelCar : MonoBehaviour {
	
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelRL;
	public Transform wheelRR;
	
	void Start(){
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
	}
	
	void Update(){
		wheelFR.Rotate(frontWheel1.rpm * 6 * Time.deltaTime, 0, 0);        
		wheelFL.Rotate(frontWheel2.rpm * 6 * Time.deltaTime, 0, 0); 
		float rearwheelRPM = ((rearWheel1.rpm + rearWheel2.rpm) / 2) * 6 * Time.deltaTime;
		wheelRR.Rotate(rearwheelRPM, 0, 0);        
		wheelRL.Rotate(rearwheelRPM, 0, 0);
	}
}
