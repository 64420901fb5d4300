/*
 * Sets the engine sound's pitch to the body's speed over 60 each physics step, so a speed of 30
 * gives pitch 0.5.
 */
using UnityEngine;

[System.Serializable]
public class SoundCar : MonoBehaviour {
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	
	public AudioSource engineSound;
	
	private float soundPitch;
	
	void FixedUpdate(){
		soundPitch = (rigidbody.velocity.magnitude) / 60;
		if(!engineSound.pitch.Equals(soundPitch))
			engineSound.pitch = soundPitch;
	}
	
	void OnGUI(){

	}
}
