/*
 * Runs the principal scene one frame at a time through Jogo.quadro and checks what the car scripts
 * leave on the wheel colliders, the car's transform and rigidbody, the skid sound, and the panel
 * texts. Each test calls the inherited corrida, with no argument or with a car script's type name,
 * and then alternates input lines with assertions. A speed or ground set on one line still holds
 * on later lines, because quadro only changes them when a line carries that token.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarrosTests : Cenas
{
	/// <summary>
	/// Reads only the two rear wheels, in the order motor, motor, brake, brake. The front wheels'
	/// torques are never compared.
	/// </summary>
	private void torques(float motor, float freio)
	{
		Assert.Equal(new float[4] { motor, motor, freio, freio }, new float[4] { roda("rearWheel1").motorTorque, roda("rearWheel2").motorTorque, roda("rearWheel1").brakeTorque, roda("rearWheel2").brakeTorque });
	}

	[Fact]
	public void MotorAceleraCortaEDaReSoParado()
	{
		corrida();
		// speed=79 sets every wheel to 79·60/π ≈ 1508.7 rpm and speed=81 to ≈ 1546.9 rpm. The
		// motor torque goes from 100 to 0 between these two speeds.
		jogo.quadro("Vertical=1 speed=79");
		torques(100f, 0f);
		jogo.quadro("Vertical=1 speed=81");
		torques(0f, 0f);
		jogo.quadro("Vertical=-1 speed=10");
		torques(0f, 50f);
		jogo.quadro("Vertical=-1 speed=0");
		torques(-70f, 0f);
		jogo.quadro("Vertical=-1 speed=31");
		torques(0f, 0f);
		jogo.quadro("Vertical=1 speed=10");
		torques(0f, 50f);
	}

	[Fact]
	public void MotorFreioDeMaoDirecaoEDesvira()
	{
		corrida();
		jogo.quadro("Space");
		torques(0f, 500f);
		// Space leaves both rear wheels at a sideways stiffness of 0.02, while frontWheel1 keeps
		// 1.
		Assert.Equal(new float[3] { 0.02f, 0.02f, 1f }, new string[3] { "rearWheel1", "rearWheel2", "frontWheel1" }.Select(nome => roda(nome).sidewaysFriction.stiffness));
		jogo.quadro("Horizontal=0.5");
		Assert.Equal(10f, roda("frontWheel1").steerAngle);
		Assert.Equal(10f, roda("frontWheel2").steerAngle);
		Assert.Equal(10f, objeto("wheelFL").localEulerAngles.y);
		PlayerPrefs.SetString("rotacao_eixo", "y");
		PlayerPrefs.SetInt("rotacao_inverter", 1);
		jogo.quadro("Horizontal=1 tilt=0.5,0.3,0");
		Assert.Equal(-12f, roda("frontWheel1").steerAngle, 3);
		jogo.quadro("tilt=0,-0.7,0");
		Assert.Equal(20f, roda("frontWheel1").steerAngle);
		jogo.quadro("Horizontal=-1 tilt=0,0.05,0");
		Assert.Equal(-20f, roda("frontWheel1").steerAngle);
		jogo.quadro("R");
		Assert.Equal(0f, jogo.carro.transform.localEulerAngles.z);
		jogo.quadro("");
		Assert.Equal(180f, jogo.carro.transform.localEulerAngles.z);
	}

	[Fact]
	public void MotorBotoesNaTelaEPainel()
	{
		corrida();
		// touch sets mousePosition to (700,250,0) and tocando for that frame only, because quadro
		// clears tocando at the start of every frame. The same touch is sent on two frames before
		// the torques are read.
		jogo.quadro("touch=700,250");
		jogo.quadro("touch=700,250");
		torques(100f, 0f);
		jogo.quadro("touch=700,400");
		jogo.quadro("touch=700,400");
		torques(-70f, 0f);
		jogo.quadro("speed=2");
		Assert.Equal("vel/vel00", objeto("velocimetro").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("007", objeto("vel").GetComponent<TextMesh>().text);
		Assert.Equal("0/2", objeto("voltas").GetComponent<TextMesh>().text);
		// At 640 pixels the x becomes −1.27, which is −1.5875 × 640/800. So this x scales with
		// Screen.width.
		Assert.Equal(-1.5875f, objeto("velocimetro").localPosition.x, 3);
		Screen.width = 640;
		jogo.quadro("speed=45");
		Assert.Equal("vel/vel11", objeto("velocimetro").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("168", objeto("vel").GetComponent<TextMesh>().text);
		Assert.Equal(-1.27f, objeto("velocimetro").localPosition.x);
	}

	[Fact]
	public void ChaoDaAtritoDeGramaATodasAsRodasEDerrapaSoAndando()
	{
		corrida();
		AudioSource derrapa = jogo.acha("derrapaSom").transform.audio;
		jogo.quadro("ground=grama speed=5");
		Assert.All(Jogo.rodas, nome => Assert.Equal(0.01f, roda(nome).sidewaysFriction.stiffness));
		Assert.All(Jogo.rodas, nome => Assert.Equal(0.5f, roda(nome).forwardFriction.stiffness));
		Assert.True(derrapa.isPlaying);
		// Sets one wheel's ground by hand. The "" line below keeps it, because only a ground token
		// calls chao.
		roda("rearWheel1").chao = jogo.acha("asfalto").collider;
		jogo.quadro("");
		Assert.Equal(1f, roda("rearWheel1").sidewaysFriction.stiffness);
		Assert.Equal(0.01f, roda("frontWheel2").sidewaysFriction.stiffness);
		Assert.True(derrapa.isPlaying);
		jogo.quadro("speed=0");
		Assert.False(derrapa.isPlaying);
		// "ground=" has an empty value, so chao sets every wheel's ground to null and every wheel
		// is off the ground.
		jogo.quadro("ground= speed=5");
		Assert.All(Jogo.rodas, nome => Assert.Equal(1f, roda(nome).sidewaysFriction.stiffness));
		Assert.False(derrapa.isPlaying);
	}

	[Fact]
	public void ForcaEmpurraFreiaEDaRe()
	{
		corrida("MoveCarForce");
		jogo.quadro("Vertical=1 speed=5");
		// quadro zeroes forca before the single FixedUpdate, so this is the force from this frame
		// alone.
		Assert.Equal(new Vector3(0f, 0f, 100f), jogo.carro.transform.rigidbody.forca);
		torques(0f, 0f);
		jogo.quadro("Vertical=-1 speed=5");
		Assert.Equal(new Vector3(0f, 0f, -50f), jogo.carro.transform.rigidbody.forca);
		torques(0f, 50f);
		jogo.quadro("Vertical=-1 speed=0");
		torques(0f, 0f);
		jogo.quadro("Vertical=1 speed=5");
		torques(0f, 50f);
		// The line has no speed token, so velocidade is still 5 from the line above.
		jogo.quadro("Space Horizontal=-1");
		torques(0f, 100f);
		Assert.Equal(-20f, roda("frontWheel1").steerAngle);
		Assert.Contains("Velocidade: 25", GUI.textos);
	}

	[Fact]
	public void NovoCarroTorqueReFreioDirecaoERodas()
	{
		corrida("NewMoveCar");
		jogo.quadro("Vertical=1");
		torques(10f, 0f);
		jogo.quadro("Vertical=-1");
		torques(-2.5f, 0f);
		jogo.quadro("Vertical=1 Horizontal=1 speed=5");
		torques(0f, 100f);
		Assert.Equal(20f, roda("frontWheel1").steerAngle);
		// speed=5 gives 300/π ≈ 95.49 rpm. Times 6 degrees per second per rpm, times the 0.02 s
		// deltaTime, that is ≈ 11.46 degrees of roll per frame.
		Assert.All(Jogo.malhas, nome => Assert.Equal(5f * 60f / (float)System.Math.PI * 6f * 0.02f, objeto(nome).localEulerAngles.x, 3));
	}

	[Fact]
	public void CarroAntigoAndaEViraPorTeclaEInclinacao()
	{
		corrida("MoveCarOld");
		Vector3 inicio = jogo.carro.transform.localPosition;
		jogo.quadro("Vertical=1");
		Assert.Equal(inicio.z + 0.2f, jogo.carro.transform.localPosition.z, 4);
		jogo.quadro("Vertical=-1");
		Assert.Equal(inicio.z, jogo.carro.transform.localPosition.z, 4);
		jogo.quadro("Horizontal=1");
		Assert.Equal(1f, jogo.carro.transform.localEulerAngles.y, 3);
		jogo.quadro("tilt=0,0.2,0");
		jogo.quadro("tilt=0,0.2,0");
		// From 1 degree, two tilt frames end at 359. The angle passes −1, which normaliza wraps to
		// 359.
		Assert.Equal(359f, jogo.carro.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void SomDoMotorSobeComAVelocidadeERodasGiramPeloRpm()
	{
		corrida();
		jogo.quadro("speed=30");
		Assert.Equal(0.5f, jogo.carro.transform.audio.pitch);
		foreach (string nome in Jogo.malhas)
		{
			objeto(nome).localEulerAngles = new Vector3();
		}
		roda("frontWheel1").rpm = 100f;
		roda("frontWheel2").rpm = 50f;
		roda("rearWheel1").rpm = 10f;
		roda("rearWheel2").rpm = 30f;
		// This line has no speed token, so the hand-set rpm values stay. 50 and 100 rpm × 6 × 0.02
		// give 6 for wheelFL and 12 for wheelFR. Both rear meshes get 2.4, which is the mean of 10
		// and 30 rpm × 0.12.
		jogo.quadro("");
		Assert.Equal(new float[4] { 6f, 12f, 2.4f, 2.4f }, Jogo.malhas.Select(nome => (float)System.Math.Round(objeto(nome).localEulerAngles.x, 3)));
	}
}
