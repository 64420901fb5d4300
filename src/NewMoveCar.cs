/*
 * Drives the car with rear-wheel motor and brake torque from the keyboard axes only. Each physics
 * step it steers the front colliders and spins all four wheel meshes from their colliders' rpm.
 */
using UnityEngine;

[System.Serializable]
public class NewMoveCar : MonoBehaviour {
	public string versionF1Game = "F1Game teste v1.1.1";
	
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelRL;
	public Transform wheelRR;
	
	public float steer_max = 20.0f;
	public int motor_max= 10;
	public int brake_max= 100; 

	private float  steer;
	private int    forward;
	private int    back;
	private float  motor;
	private float  brake;
	private bool  reverse;
	private int speed;
	private float turn;
	
	private bool restoreCar;
	
	
	void Start(){
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
	}
	
	void FixedUpdate()
	{
		if(Input.GetKey(KeyCode.R))
			restoreCar = true;
		else
			if(restoreCar){
				restoreCar = false;
				transform.Rotate(Vector3.forward, -180);
			}

		speed = (int)rigidbody.velocity.sqrMagnitude;
		
		steer = Input.GetAxis("Horizontal");
	    forward = (Input.GetAxis("Vertical") <= 0 ? 0 : 1);
	    back = (Input.GetAxis("Vertical") >= 0 ? 0 : 1);
		
		// Reverse can only be latched or released while squared speed is below 1, so the car has
		// to stop before the pedals swap roles.
		if (speed == 0)
		{
			if(back > 0)
				reverse = true;
			if(forward > 0)
				reverse = false;         
		}
		
		if(reverse){
			// In reverse the motor gets a quarter of the forward effort, which is -2.5 torque with
			// motor_max 10, and the forward pedal brakes.
			motor = -0.25f * back;       // reverse   
			brake = forward;             
		}else{
			motor = forward;
			brake = back;                // brakepedal
		}

		rearWheel1.motorTorque = motor_max * motor;
		rearWheel2.motorTorque = motor_max * motor;
		
		rearWheel1.brakeTorque = brake_max * brake;
		rearWheel2.brakeTorque = brake_max * brake;

		frontWheel1.steerAngle = steer_max * steer;
		frontWheel2.steerAngle = steer_max * steer;

		virar(wheelFL, steer_max * steer);
		virar(wheelFR, steer_max * steer);
		
		// rpm * 6 is degrees per second (360 / 60), so 100 rpm over a 0.02 s step turns a mesh 12
		// degrees. The right meshes read collider 1 and the left meshes read collider 2.
		wheelFR.Rotate(frontWheel1.rpm * 6 * Time.deltaTime, 0, 0);        
		wheelFL.Rotate(frontWheel2.rpm * 6 * Time.deltaTime, 0, 0); 
		wheelRR.Rotate(rearWheel1.rpm * 6 * Time.deltaTime, 0, 0);        
		wheelRL.Rotate(rearWheel2.rpm * 6 * Time.deltaTime, 0, 0);
	}


	public virtual void virar(Transform objeto, float angulo){
		float diferenca = angulo - objeto.localEulerAngles.z;
		Vector3 angles = objeto.localEulerAngles;
		angles.y = diferenca;
		objeto.localEulerAngles = angles;
	}
		
	void OnGUI(){
		int vel = (int)(rigidbody.velocity.magnitude * 300 / 60);
		GUI.Box(new Rect(10, 200, 200, 60), versionF1Game);
		GUI.Label(new Rect(20, 220, 200, 20), "Velocidade: " + vel);
	}
}
