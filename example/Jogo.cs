// Plays the engine's part for the scripts in src/: builds a scene's objects, calls their callbacks
// each frame and feeds them the player's input, one line of standard input a frame (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Owns the current scene's objects. Main builds a scene from the command line, then runs one
/// quadro per input line, with troca after each frame.
/// </summary>
public class Jogo
{
	/// <summary>
	/// Levels that troca can rebuild. Asking for any other level ends the run.
	/// </summary>
	public static string[] cenas = new string[3] { "principal", "menu_opcoes", "menu_carregando" };
	public static string[] rodas = new string[4] { "rearWheel1", "rearWheel2", "frontWheel1", "frontWheel2" };
	/// <summary>
	/// Child objects of the car with no components. The output reports their local x and y angles.
	/// </summary>
	public static string[] malhas = new string[4] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" };
	public static string[] marcas = new string[4] { "opcao_eixo_x", "opcao_eixo_y", "opcao_eixo_z", "opcao_inverter" };
	public static string[] quadrados = new string[3] { "opcao_quadrado_x", "opcao_quadrado_y", "opcao_quadrado_z" };

	public string cena;
	public List<GameObject> objetos = new List<GameObject>();
	public GameObject carro;
	public bool terminou;
	/// <summary>
	/// Only the MonoBehaviour components. monta uses this list just to wire public fields. envia
	/// reaches every component through SendMessage.
	/// </summary>
	private List<Component> scripts = new List<Component>();
	/// <summary>
	/// Stays in effect from frame to frame until a line carries a speed token. monta resets it to
	/// 0.
	/// </summary>
	private float velocidade;

	public static void Main(string[] args)
	{
		Jogo jogo = new Jogo(args);
		string linha;
		// quadro prints the frame before troca runs. So a level asked for during a frame is built
		// after that frame's output.
		while (!jogo.terminou && (linha = Console.ReadLine()) != null)
		{
			Console.WriteLine(jogo.quadro(linha));
			jogo.troca();
		}
	}

	public Jogo(string[] args)
	{
		monta(args);
	}

	/// <summary>
	/// Builds the scene args[0], wires each script's fields to the objects named as they are, and
	/// calls Start.
	/// </summary>
	public void monta(string[] args)
	{
		// Clears this object's state. Statics such as principal.nPista, Input and PlayerPrefs are
		// not cleared here.
		cena = args[0];
		objetos.Clear();
		scripts.Clear();
		carro = null;
		velocidade = 0f;
		Screen.width = 800;
		Screen.height = 480;
		if (cena == "principal")
		{
			List<string> resto = args.Skip(1).ToList();
			Type direcao = typeof(MoveCarMotor);
			// --carro takes the next argument as a type name in principal's assembly. Both are
			// removed so the rest stay positional. For example, "--carro NewMoveCar 2 nome 1,0,0"
			// leaves ["2","nome","1,0,0"], which gives track 2, a name and the colour (1,0,0).
			int opcao = resto.IndexOf("--carro");
			if (opcao >= 0)
			{
				direcao = typeof(principal).Assembly.GetType(resto[opcao + 1]);
				resto.RemoveRange(opcao, 2);
			}
			if (resto.Count > 0)
			{
				principal.nPista = int.Parse(resto[0]);
			}
			if (resto.Count > 1)
			{
				principal.nomePrincipal = resto[1];
			}
			if (resto.Count > 2)
			{
				Vector3 cor = vetor(resto[2]);
				principal.corPrincipal = new Color(cor.x, cor.y, cor.z);
			}
			GameObject objPista = novo("objPista", null, typeof(principal));
			for (int n = 1; n <= 5; n++)
			{
				novo("carroBot" + n, objPista);
			}
			// With NewMoveCar the WheelCar entry is null, and novo skips null types.
			carro = novo("carroPrincipal", objPista, typeof(Rigidbody), typeof(AudioSource), typeof(AudioListener), direcao, typeof(SoundCar), (direcao == typeof(NewMoveCar)) ? null : typeof(WheelCar), typeof(contaVoltas));
			foreach (string nome in rodas)
			{
				novo(nome, carro, typeof(WheelCollider));
			}
			foreach (string nome in malhas)
			{
				novo(nome, carro);
			}
			novo("derrapaSom", carro, typeof(AudioSource));
			GameObject camera = novo("Main Camera", null, typeof(Camera));
			novo("vel", novo("velocimetro", camera, typeof(MeshRenderer)), typeof(TextMesh));
			novo("voltas", novo("status", camera), typeof(TextMesh));
			novo("cameraMapa", null, typeof(Camera), typeof(CameraSmoothFollow)).GetComponent<CameraSmoothFollow>().target = carro.transform;
			novo("mapa", null, typeof(Collider), typeof(changeMap));
			novo("antes", null, typeof(Collider));
			novo("depois", null, typeof(Collider));
			novo("asfalto", null, typeof(Collider)).collider.material = new PhysicMaterial { name = "s_asfalto" };
			novo("grama", null, typeof(Collider)).collider.material = new PhysicMaterial { name = "s_grama" };
			objPista.GetComponent<principal>().carro = new Material { name = "carro" };
			carro.GetComponent<SoundCar>().engineSound = carro.transform.audio;
			// Every wheel starts on asfalto.
			chao("asfalto");
		}
		else if (cena == "menu_opcoes")
		{
			foreach (string nome in marcas.Concat(quadrados).Append("botao_ok"))
			{
				novo(nome, null, typeof(Renderer), typeof(Collider));
			}
			novo("Main Camera", null, typeof(Camera));
			novo("menu", null, typeof(menu_opcoes));
		}
		else
		{
			if (args.Length > 1)
			{
				menu_carregando.level = args[1];
			}
			novo("menu", null, typeof(menu_carregando));
		}
		Camera.main = acha("Main Camera")?.GetComponent<Camera>();
		// Runs after every object exists, so creation order does not matter, and before Start, so
		// Start sees the links. A public field whose name matches an object gets that GameObject,
		// or the object's first component of the field's type. A field whose name matches no
		// object, like target above, keeps its value.
		foreach (Component script in scripts)
		{
			foreach (FieldInfo campo in script.GetType().GetFields())
			{
				GameObject alvo = acha(campo.Name);
				if (alvo != null && typeof(UnityEngine.Object).IsAssignableFrom(campo.FieldType))
				{
					campo.SetValue(script, (campo.FieldType == typeof(GameObject)) ? alvo : alvo.GetComponent(campo.FieldType));
				}
			}
		}
		envia("Start");
		if (carro != null)
		{
			// objPista's children are the five bots plus carroPrincipal. Subtracting 6 counts the
			// pieces added during Start.
			Console.WriteLine("pista " + principal.nomesPistas[principal.nPista] + " PistaInvalida " + pista.PistaInvalida + " " + pista.rows + "x" + pista.cols + " pecas " + (acha("objPista").transform.filhos.Count - 6));
			foreach (Transform filho in acha("objPista").transform.filhos.Where(filho => filho.name.StartsWith("carro")))
			{
				Console.WriteLine(filho.name + " " + v(filho.position) + " yaw " + n(filho.localEulerAngles.y));
			}
			Console.WriteLine("cor " + PlayerPrefs.GetString("cor_carro_principal_R") + "," + PlayerPrefs.GetString("cor_carro_principal_G") + "," + PlayerPrefs.GetString("cor_carro_principal_B") + " nome " + PlayerPrefs.GetString("nome_principal"));
		}
		// A level asked for during Start is built at once, by calling monta again.
		troca();
	}

	/// <summary>
	/// Goes on in the level a script asked for, or ends when it is not in this build.
	/// </summary>
	public void troca()
	{
		string nivel = Application.nivelPedido;
		// Cleared before monta so that the new scene does not see the old request.
		Application.nivelPedido = null;
		if (nivel != null && cenas.Contains(nivel))
		{
			monta(new string[1] { nivel });
		}
		else if (nivel != null)
		{
			Console.WriteLine("level " + nivel + " is not in this build");
			terminou = true;
		}
	}

	/// <summary>
	/// One frame: this line's input, then FixedUpdate once a physics step (one unless the line says
	/// passos=N), Update, LateUpdate and OnGUI; gives what the player sees.
	/// </summary>
	public string quadro(string linha)
	{
		// Input lasts one frame. A key is held only on lines that name it.
		Input.teclas.Clear();
		Input.eixos.Clear();
		Input.acceleration = new Vector3();
		Input.tocando = false;
		Input.tocou = false;
		Physics.colliderTocado = null;
		int passos = 1;
		foreach (string token in linha.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// A token with no '=' gets "" as its value. Names not matched below are parsed as
			// KeyCode.
			string[] partes = token.Split('=');
			string valor = (partes.Length > 1) ? partes[1] : "";
			switch (partes[0])
			{
			case "Horizontal":
			case "Vertical":
				Input.eixos[partes[0]] = numero(valor);
				break;
			case "tilt":
				Input.acceleration = vetor(valor);
				break;
			case "touch":
				// Appends a z of 0, because vetor needs three numbers.
				Input.mousePosition = vetor(valor + ",0");
				Input.tocando = true;
				break;
			case "click":
				// Set before OnMouseDown so that a Raycast made inside that call finds this
				// collider.
				Physics.colliderTocado = acha(valor).collider;
				Input.tocou = true;
				acha(valor).SendMessage("OnMouseDown");
				break;
			case "enter":
				carro.SendMessage("OnTriggerEnter", acha(valor).collider);
				break;
			case "exit":
				carro.SendMessage("OnTriggerExit", acha(valor).collider);
				break;
			case "ground":
				chao(valor);
				break;
			case "passos":
				passos = int.Parse(valor);
				break;
			case "speed":
				velocidade = numero(valor);
				// Wheels of 0.5 radius: rpm = speed / (2 * pi * 0.5) * 60.
				foreach (string nome in rodas)
				{
					// For example, speed=5 gives 300/π ≈ 95.49 rpm.
					acha(nome).GetComponent<WheelCollider>().rpm = velocidade * 60f / (float)Math.PI;
				}
				break;
			default:
				Input.teclas.Add(Enum.Parse<KeyCode>(partes[0]));
				break;
			}
		}
		if (carro != null)
		{
			// The car's velocity follows velocidade along its forward axis each frame. forca is
			// zeroed so the output shows only this frame's force.
			carro.transform.rigidbody.velocity = carro.transform.forward * velocidade;
			carro.transform.rigidbody.forca = new Vector3();
		}
		// Every physics step in a frame sees the same input.
		for (int passo = 0; passo < passos; passo++)
		{
			envia("FixedUpdate");
		}
		envia("Update");
		envia("LateUpdate");
		// Cleared just before OnGUI, so the output lists only this frame's labels.
		GUI.textos.Clear();
		envia("OnGUI");
		string saida = "gui [" + string.Join(" | ", GUI.textos) + "]";
		if (carro != null)
		{
			// rearWheel1 gives the motor, brake and sideways values, and frontWheel1 gives the
			// steering angle.
			WheelCollider traseira = acha("rearWheel1").GetComponent<WheelCollider>();
			Material velocimetro = acha("velocimetro").GetComponent<MeshRenderer>().material;
			GameObject mapa = acha("cameraMapa");
			saida += " motor " + n(traseira.motorTorque) + " freio " + n(traseira.brakeTorque) + " direcao " + n(acha("frontWheel1").GetComponent<WheelCollider>().steerAngle)
				+ " lateral " + n(traseira.sidewaysFriction.stiffness) + " forca " + v(carro.transform.rigidbody.forca) + " pos " + v(carro.transform.position) + " yaw " + n(carro.transform.localEulerAngles.y)
				+ " rodas " + string.Join(" ", malhas.Select(nome => n(acha(nome).transform.localEulerAngles.x) + "/" + n(acha(nome).transform.localEulerAngles.y)))
				+ " pitch " + n(carro.transform.audio.pitch) + " derrapa " + (acha("derrapaSom").transform.audio.isPlaying ? "on" : "off")
				+ " velocimetro " + ((velocimetro == null) ? "-" : velocimetro.name) + " " + acha("vel").GetComponent<TextMesh>().text + " voltas " + acha("voltas").GetComponent<TextMesh>().text
				+ " mapa " + (mapa.active ? "on " : "off ") + n(mapa.GetComponent<CameraSmoothFollow>().distance) + " " + v(mapa.transform.position);
		}
		else if (cena == "menu_opcoes")
		{
			saida += " marcas " + string.Join(",", marcas.Where(nome => acha(nome).renderer.enabled)) + " barras " + string.Join(" ", quadrados.Select(nome => n(acha(nome).transform.position.x)))
				+ " prefs rotacao_eixo=" + PlayerPrefs.GetString("rotacao_eixo") + " rotacao_inverter=" + PlayerPrefs.GetInt("rotacao_inverter");
		}
		return saida;
	}

	public GameObject acha(string nome)
	{
		// Returns the earliest-created object with that name, or null when none has it.
		return objetos.FirstOrDefault(objeto => objeto.name == nome);
	}

	private GameObject novo(string nome, GameObject pai, params Type[] tipos)
	{
		GameObject objeto = new GameObject(nome);
		objeto.transform.parent = pai?.transform;
		// Null entries are skipped. A parent is set before components are added.
		foreach (Type tipo in tipos.Where(tipo => tipo != null))
		{
			Component componente = objeto.AddComponent(tipo);
			if (componente is MonoBehaviour)
			{
				scripts.Add(componente);
			}
		}
		objetos.Add(objeto);
		return objeto;
	}

	private void envia(string metodo)
	{
		// The active objects are copied first, in creation order. An object created during a
		// callback does not get this message until the next pass.
		foreach (GameObject objeto in objetos.Where(objeto => objeto.active).ToArray())
		{
			objeto.SendMessage(metodo);
		}
	}

	private void chao(string nome)
	{
		foreach (string roda in rodas)
		{
			// An empty name sets the ground to null, so GetGroundHit reports the wheel off the
			// ground.
			acha(roda).GetComponent<WheelCollider>().chao = (nome == "") ? null : acha(nome).collider;
		}
	}

	private static float numero(string texto)
	{
		// Invariant culture, so "0.5" is read the same in any locale.
		return float.Parse(texto, CultureInfo.InvariantCulture);
	}

	private static Vector3 vetor(string texto)
	{
		// Needs at least three comma-separated numbers. Extra numbers are ignored.
		float[] valores = texto.Split(',').Select(numero).ToArray();
		return new Vector3(valores[0], valores[1], valores[2]);
	}

	private static string n(float valor)
	{
		// Rounds to at most two decimals and drops trailing zeros. For example, 1.5875 is written
		// "1.59" and 10 is written "10".
		return valor.ToString("0.##", CultureInfo.InvariantCulture);
	}

	private static string v(Vector3 valor)
	{
		return "(" + n(valor.x) + "," + n(valor.y) + "," + n(valor.z) + ")";
	}
}
