/*
 * Drives the car through rear-wheel motor and brake torque, using the same keyboard, tilt and
 * on-screen-button inputs as the force-based controller. Each physics step first retunes every
 * wheel's friction by the surface under it and plays a skid sound on grass. Space then overrides
 * the rear sideways grip for a handbrake slide. OnGUI sets the button flags that FixedUpdate
 * reads, and it also updates a speedometer and a lap readout found under the main camera.
 */
using UnityEngine;

[System.Serializable]
public class MoveCarMotor : MonoBehaviour {
	private string versionF1Game = "F1Game teste v1.7.5";
	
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
	public AudioSource derrapaSom;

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
		// The engine volume is only lowered when this object carries an enabled AudioListener.
		AudioListener listener = (AudioListener)GetComponent(typeof(AudioListener));
		if(listener != null && listener.enabled)
			audio.volume = 0.1f;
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

		// Drive torque is cut above 80 units per second going forward and above 30 in reverse,
		// with speed being the velocity magnitude truncated to an int.
		int maxSpeedForce=80;
		int maxSpeedBreak=30;
		speed = (int)rigidbody.velocity.magnitude;
		
		steer = Input.GetAxis("Horizontal");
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

		if (speed == 0)
		{
			if(back > 0)
				reverse = true;
			if(forward > 0)
				reverse = false;         
		}
		
		motor = 0;
		// In reverse the back pedal gives -0.7 motor, which is -70 torque with motor_max 100, and
		// the forward pedal becomes the brake.
		if(reverse){
			brake = forward;             
			if(speed < maxSpeedBreak)
				motor = -0.7f * back;
		}else{
			brake = back;                // brakepedal
			if(speed < maxSpeedForce)
				motor = forward;
		}

		// testaChao resets friction on every wheel, so it must run before the Space block.
		// Otherwise the 0.02 rear sideways stiffness would be overwritten in the same step.
		testaChao();
		// With Space held, each rear wheel gets 10 times brake_max of brake torque, which is 500
		// with the defaults.
		if(Input.GetKey(KeyCode.Space)){
			brake = 10;
			WheelFrictionCurve lateral1 = rearWheel1.sidewaysFriction;
			lateral1.stiffness = 0.02f;
			rearWheel1.sidewaysFriction = lateral1;
			WheelFrictionCurve lateral2 = rearWheel2.sidewaysFriction;
			lateral2.stiffness = 0.02f;
			rearWheel2.sidewaysFriction = lateral2;
		}


		float tmotor = motor_max * motor;
		rearWheel1.motorTorque = tmotor;
		rearWheel2.motorTorque = tmotor;
		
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
		int vel = getVel();
		GUI.Label(new Rect(5, Screen.height - 20, 200, 20), versionF1Game);
		// The dial material index is vel * 20 / 300. So vel 45 loads "vel/vel03" and vel 150 loads
		// "vel/vel10", with zero padding added only below 10.
		int SpeedGERAL = (vel*20/300);
		Material mat = Resources.Load("vel/vel" + (SpeedGERAL>=10?"":"0") + SpeedGERAL, typeof(Material)) as Material;
		Transform velocimetro = Camera.main.transform.Find("velocimetro");
		velocimetro.GetComponent<MeshRenderer>().material = mat;
		velocimetro.Find("vel").GetComponent<TextMesh>().text = vel.ToString("000");

		Transform mapa = Camera.main.transform.Find("status");
		// Shows laps from this object's contaVoltas against the total held by principal, as in
		// "2/3".
		int VoltaParaTerminar = principal.voltas;
		int VoltasPercorridas = this.GetComponent<contaVoltas>().voltas;
		mapa.Find("voltas").GetComponent<TextMesh>().text = string.Empty+VoltasPercorridas+"/"+VoltaParaTerminar;

		double aspectoTela = 1.0f * Screen.width / Screen.height;
		// On screens wider than 4:3, the dial's x moves out in proportion. At 16:9 the ratio is
		// 1.333, so x becomes about -1.693 instead of -1.27.
		if(aspectoTela > 4f/3)
			velocimetro.transform.localPosition = new Vector3((float)(-1.27f * aspectoTela / (4f/3)), velocimetro.transform.localPosition.y, velocimetro.transform.localPosition.z);
		else
			velocimetro.transform.localPosition = new Vector3(-1.27f, velocimetro.transform.localPosition.y, velocimetro.transform.localPosition.z);


		if (GUI.RepeatButton(new Rect(Screen.width * (1-porcentancho), Screen.height * (1-porcentalt*2), Screen.width * porcentancho, Screen.height * porcentalt), "^"))
			botaoAcelerar = true;
		else
			botaoAcelerar = false;
		
		if (GUI.RepeatButton(new Rect(Screen.width * (1-porcentancho), Screen.height * (1-porcentalt), Screen.width * porcentancho, Screen.height * porcentalt), "v"))
			botaoVoltar = true;
		else
			botaoVoltar = false;
	}
	
	public virtual int getVel(){
		return (int)(rigidbody.velocity.magnitude * 300 / 80);
	}
	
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
	
	public virtual void testaChao(){
		// The non-short-circuit | tests all four wheels, so each one gets its friction set every
		// step even after one is found on grass. The skid sound plays only while getVel is
		// non-zero.
		if(testaEhGrama(rearWheel1) | testaEhGrama(rearWheel2) | testaEhGrama(frontWheel1) | testaEhGrama(frontWheel2)){
			if(getVel() != 0){
				if(!derrapaSom.isPlaying)
					derrapaSom.Play();
			}else
				derrapaSom.Stop();
		}else
			derrapaSom.Stop();
	}
	
	public virtual bool testaEhGrama(WheelCollider wheel){
		WheelHit hit = new WheelHit();
		if (wheel.GetGroundHit(out hit)){
			// Unity adds an " (Instance)" suffix to runtime material copies, so it is stripped
			// before matching "s_grama". A wheel with no ground contact is treated as asphalt.
			string matname = hit.collider.material.name.Replace(" (Instance)", "");
			if(matname == "s_grama"){
				pisouNaGrama(wheel);
				return true;
			}else{
				pisouNoAsfalto(wheel);
				return false;
			}
		}else{
			pisouNoAsfalto(wheel);
			return false;
		}
	}
	
	public virtual void pisouNoAsfalto(WheelCollider wheel){
		float tam = 1f;

		WheelFrictionCurve frente = wheel.forwardFriction;
		frente.extremumSlip = tam;
		frente.asymptoteSlip = tam*2;
		frente.stiffness = tam;
		wheel.forwardFriction = frente;

		WheelFrictionCurve lateral = wheel.sidewaysFriction;
		lateral.extremumSlip = tam;
		lateral.asymptoteSlip = tam*2;
		lateral.stiffness = tam;
		wheel.sidewaysFriction = lateral;
	}
	
	public virtual void pisouNaGrama(WheelCollider wheel){
		// Grass shrinks the slip points to 0.01 and 0.02, halves forward stiffness and drops
		// sideways stiffness to 0.01, so the car slides sideways easily.
		float tam = 0.01f;

		WheelFrictionCurve frente = wheel.forwardFriction;
		frente.extremumSlip = tam;
		frente.asymptoteSlip = tam*2;
		frente.stiffness = 0.5f;
		wheel.forwardFriction = frente;
		
		WheelFrictionCurve lateral = wheel.sidewaysFriction;
		lateral.extremumSlip = tam;
		lateral.asymptoteSlip = tam*2;
		lateral.stiffness = tam;
		wheel.sidewaysFriction = lateral;
	}
}
