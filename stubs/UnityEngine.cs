// A plain stand-in for the Unity engine (its 4.x API), which can't be had here: no physics, no
// rendering, no scene files. It holds only the members that src/ calls, and the few statics that a
// host (example/) sets to feed it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// A copy of a GameObject named "&lt;name&gt;(Clone)", keeping its transform's local values.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Transform modelo = ((GameObject)original).transform;
			GameObject copia = new GameObject(original.name + "(Clone)");
			copia.transform.localPosition = modelo.localPosition;
			copia.transform.localRotation = modelo.localRotation;
			copia.transform.localScale = modelo.localScale;
			return copia;
		}
	}

	public sealed class GameObject : Object
	{
		private List<Component> componentes = new List<Component>();

		public Transform transform;

		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component AddComponent(Type componentType)
		{
			Component componente = (Component)Activator.CreateInstance(componentType);
			componente.gameObject = this;
			componentes.Add(componente);
			return componente;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return componentes.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// Calls the method, public or not, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component componente in componentes.ToArray())
			{
				MethodInfo metodo = componente.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (metodo != null)
				{
					object[] argumentos = (metodo.GetParameters().Length == 0) ? null : new object[1] { value };
					metodo.Invoke(componente, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public List<Transform> filhos = new List<Transform>();

		private Transform pai;

		public Vector3 localPosition;

		public Quaternion localRotation;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return pai; }
			set
			{
				if (pai != null)
				{
					pai.filhos.Remove(this);
				}
				pai = value;
				if (pai != null)
				{
					pai.filhos.Add(this);
				}
			}
		}

		public Transform Find(string name)
		{
			return filhos.FirstOrDefault(filho => filho.name == name);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation.eulerAngles = value; } }

		/// <summary>
		/// World position through the parents' positions and rotations (scale is left out); setting it
		/// moves the local position by the difference.
		/// </summary>
		public Vector3 position
		{
			get { return (pai == null) ? localPosition : pai.position + pai.gira(localPosition); }
			set { localPosition = localPosition + value - position; }
		}

		public Vector3 forward { get { return gira(Vector3.forward); } }

		private Vector3 gira(Vector3 direcao)
		{
			direcao = localRotation * direcao;
			return (pai == null) ? direcao : pai.gira(direcao);
		}

		/// <summary>
		/// Turns the local angles by that much.
		/// </summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localEulerAngles = localEulerAngles + axis * angle;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), 1f);
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + localRotation * translation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 centerOfMass;

		/// <summary>
		/// The force added since the host last read and cleared it, in the body's own axes.
		/// </summary>
		public Vector3 forca;

		public void AddRelativeForce(Vector3 force)
		{
			forca = forca + force;
		}
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public PhysicMaterial material;
	}

	public class Collision
	{
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
		public float asymptoteSlip;
		public float stiffness;
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;

		/// <summary>
		/// The ground collider the host put the wheel on; null when it is off the ground.
		/// </summary>
		public Collider chao;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			hit.collider = chao;
			return chao != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
		public Material material;
	}

	public class Material : Object
	{
		private Dictionary<string, Color> cores = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			cores[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			Color cor;
			cores.TryGetValue(propertyName, out cor);
			return cor;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main;

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public enum KeyCode
	{
		R,
		Space
	}

	/// <summary>
	/// This frame's input, set by the host: keys held, axes, tilt, and the pointer (held at
	/// mousePosition, in GUI coordinates from the top left; tocou on the frame it goes down).
	/// </summary>
	public static class Input
	{
		public static HashSet<KeyCode> teclas = new HashSet<KeyCode>();
		public static Dictionary<string, float> eixos = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static bool tocando;
		public static bool tocou;

		public static bool GetKey(KeyCode key)
		{
			return teclas.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float valor;
			eixos.TryGetValue(axisName, out valor);
			return valor;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return tocou;
		}
	}

	/// <summary>
	/// Kept in a small file, one key and value a line, so that they last between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string arquivo = "PlayerPrefs.txt";

		private static string lido;

		private static Dictionary<string, string> valores;

		/// <summary>
		/// The file's keys, read once for each file that arquivo names.
		/// </summary>
		private static Dictionary<string, string> le()
		{
			if (lido != arquivo)
			{
				lido = arquivo;
				valores = new Dictionary<string, string>();
				foreach (string linha in File.Exists(arquivo) ? File.ReadAllLines(arquivo) : new string[0])
				{
					string[] partes = linha.Split('\t', 2);
					valores[partes[0]] = partes[1];
				}
			}
			return valores;
		}

		public static string GetString(string key)
		{
			string valor;
			return le().TryGetValue(key, out valor) ? valor : "";
		}

		public static int GetInt(string key)
		{
			int valor;
			int.TryParse(GetString(key), out valor);
			return valor;
		}

		public static void SetString(string key, string value)
		{
			le()[key] = value;
			File.WriteAllLines(arquivo, valores.Select(par => par.Key + "\t" + par.Value));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// Box and Label keep their text in textos for the host to show.
	/// </summary>
	public static class GUI
	{
		public static List<string> textos = new List<string>();

		public static void Box(Rect position, string text)
		{
			textos.Add(text);
		}

		public static void Label(Rect position, string text)
		{
			textos.Add(text);
		}

		public static bool RepeatButton(Rect position, string text)
		{
			Vector3 ponto = Input.mousePosition;
			return Input.tocando && ponto.x >= position.x && ponto.x < position.x + position.width && ponto.y >= position.y && ponto.y < position.y + position.height;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	/// <summary>
	/// Text comes from Resources/&lt;path&gt;.txt beside the program; art is a blank placeholder.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				string arquivo = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(arquivo) ? new TextAsset { name = path, text = File.ReadAllText(arquivo) } : null;
			}
			Object marcador = (systemTypeInstance == typeof(GameObject)) ? new GameObject(path) : (Object)Activator.CreateInstance(systemTypeInstance);
			marcador.name = path;
			return marcador;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level last asked for, for the host to load.
		/// </summary>
		public static string nivelPedido;

		public static void LoadLevel(string name)
		{
			nivelPedido = name;
		}
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// The collider the host has under the pointer; null when none.
		/// </summary>
		public static Collider colliderTocado;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			hitInfo.collider = colliderTocado;
			return colliderTocado != null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			return from + (to - from) * Math.Clamp(t, 0f, 1f);
		}
	}

	/// <summary>
	/// Keeps the Euler angles themselves (all zero is the identity) and turns a vector about z, then
	/// x, then y, as the engine does.
	/// </summary>
	public struct Quaternion
	{
		private Vector3 angulos;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion rotacao = new Quaternion();
			rotacao.angulos = new Vector3(x, y, z);
			return rotacao;
		}

		public Vector3 eulerAngles
		{
			get { return new Vector3(normaliza(angulos.x), normaliza(angulos.y), normaliza(angulos.z)); }
			set { angulos = value; }
		}

		private static float normaliza(float angulo)
		{
			angulo %= 360f;
			return (angulo < 0f) ? angulo + 360f : angulo;
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			gira(ref point.x, ref point.y, rotation.angulos.z);
			gira(ref point.y, ref point.z, rotation.angulos.x);
			gira(ref point.z, ref point.x, rotation.angulos.y);
			return point;
		}

		private static void gira(ref float a, ref float b, float graus)
		{
			double radianos = graus * Math.PI / 180.0;
			float novoA = (float)(a * Math.Cos(radianos) - b * Math.Sin(radianos));
			b = (float)(a * Math.Sin(radianos) + b * Math.Cos(radianos));
			a = novoA;
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}
	}
}
