/*
 * Drives a wheel-collider car by pushing its rigidbody with forces each physics step, using
 * keyboard axes, device tilt or two on-screen buttons. OnGUI records whether the buttons are held
 * and FixedUpdate reads those flags on the next physics step. Steering goes to the front colliders
 * and front wheel meshes, and braking goes only to the rear colliders.
 */
using UnityEngine;

[System.Serializable]
public class MoveCarForce : MonoBehaviour {
	private string versionF1Game = "F1Game teste v1.7.4";
	
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelRL;
	public Transform wheelRR;
	
	public float steer_max = 20.0f;
	public int motor_max= 100;
	public int brake_max= 50; 

	private float  steer;
	private int    forward;
	private int    back;
	private float  motor;
	private float  brake;
	private bool  reverse;
	private int speed;
	private float turn;
	
	private bool restoreCar;
	
	private bool botaoAcelerar;
	private bool botaoVoltar;
	
	
	void Start(){
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
	}
	
	void FixedUpdate()
	{
		// Holding R only arms the flag. The 180 degree turn about the car's own forward axis
		// happens once, on the first step after R is released.
		if(Input.GetKey(KeyCode.R))
			restoreCar = true;
		else
			if(restoreCar){
				restoreCar = false;
				transform.Rotate(Vector3.forward, -180);
			}

		speed = (int)rigidbody.velocity.sqrMagnitude;
		
		steer = Input.GetAxis("Horizontal");
		// Tilt beyond 0.1 either way replaces the keyboard value, is doubled and is then clamped.
		// A tilt of 0.3 gives 0.6, and a tilt of 0.7 gives 1.4, which is cut to 1, or 20 degrees
		// with steer_max 20.
		if(lePreferenciaEixo() > 0.1f)
			steer = 2 * lePreferenciaEixo();
		if(lePreferenciaEixo() < -0.1f)
			steer = 2 * lePreferenciaEixo();
		if (steer > 1)
			steer = 1;
		if (steer < -1)
			steer = -1;
		
		
	    forward = (Input.GetAxis("Vertical") <= 0 ? 0 : 1);
	    back = (Input.GetAxis("Vertical") >= 0 ? 0 : 1);
		

		if(botaoAcelerar)
			forward = 1;
		if(botaoVoltar)
			back = 1;

		// The reverse latch only changes while squared speed truncates to 0. If both pedals are
		// pressed, forward wins because it is tested last.
		if (speed == 0)
		{
			if(back > 0)
				reverse = true;
			if(forward > 0)
				reverse = false;         
		}
		
		if(reverse){
			brake = forward;             
		}else{
			brake = back;                // brakepedal
		}
		
		if(forward > 0)
			rigidbody.AddRelativeForce(Vector3.forward * motor_max *  forward);
		else
			rigidbody.AddRelativeForce(Vector3.back * brake_max * back);

		if(Input.GetKey(KeyCode.Space)){
			brake = 2;
		}

		rearWheel1.brakeTorque = brake_max * brake;
		rearWheel2.brakeTorque = brake_max * brake;

		frontWheel1.steerAngle = steer_max * steer;
		frontWheel2.steerAngle = steer_max * steer;

		virar(wheelFL, steer_max * steer);
		virar(wheelFR, steer_max * steer);
	}
	
	public virtual void virar(Transform objeto, float angulo){
		float diferenca = angulo - objeto.localEulerAngles.z;
		Vector3 angles = objeto.localEulerAngles;
		angles.y = diferenca;
		objeto.localEulerAngles = angles;
	}
		
	void OnGUI(){
		float porcentancho = 0.2f;
		float porcentalt = 0.3f;

		int vel = (int)(rigidbody.velocity.magnitude * 300 / 60);
		GUI.Box(new Rect(10, Screen.height - 60, 200, 60), versionF1Game);
		GUI.Label(new Rect(20, Screen.height - 40, 200, 20), "Velocidade: " + vel);

		if (GUI.RepeatButton(new Rect(Screen.width * (1-porcentancho), Screen.height * (1-porcentalt*2), Screen.width * porcentancho, Screen.height * porcentalt), "^"))
			botaoAcelerar = true;
		else
			botaoAcelerar = false;
		
		if (GUI.RepeatButton(new Rect(Screen.width * (1-porcentancho), Screen.height * (1-porcentalt), Screen.width * porcentancho, Screen.height * porcentalt), "v"))
			botaoVoltar = true;
		else
			botaoVoltar = false;
	}
	
	/// <summary>
	/// The axis comes from the stored "rotacao_eixo" preference: "y" or "z", with anything else
	/// meaning x. A positive "rotacao_inverter" flips the sign.
	/// </summary>
	public virtual float lePreferenciaEixo(){
		float preferencia = 0;
		
		if(PlayerPrefs.GetString("rotacao_eixo") == "y")
			preferencia = Input.acceleration.y;
		else if(PlayerPrefs.GetString("rotacao_eixo") == "z")
			preferencia = Input.acceleration.z;
		else
			preferencia = Input.acceleration.x;
		if(PlayerPrefs.GetInt("rotacao_inverter") > 0)
			preferencia *= -1;
		
		return preferencia;
	}
}
