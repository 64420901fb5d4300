using System;
using UnityEngine;

[Serializable]
public class pista : MonoBehaviour
{
	/// <summary>
	/// Shared static state for the loaded track; it is not serialized, so it lives only in memory.
	/// </summary>
	[NonSerialized]
	public static int MAXCAMINHO = 25535;

	[NonSerialized]
	public static byte[,] PQuads = (byte[,])Array.CreateInstance(typeof(byte), new int[2] { 255, 255 });

	[NonSerialized]
	public static pistaCaminhoPista[] CaminhoPista = new pistaCaminhoPista[MAXCAMINHO];

	[NonSerialized]
	public static Vector3[] Posicao = new Vector3[11];

	[NonSerialized]
	public static GameObject prefabReta;

	[NonSerialized]
	public static GameObject prefabCurva;

	[NonSerialized]
	public static GameObject prefabLargada;

	[NonSerialized]
	public static GameObject prefabWayPoint;

	[NonSerialized]
	public static int rows;

	[NonSerialized]
	public static int cols;

	[NonSerialized]
	public static int uboundCaminhoPista;

	[NonSerialized]
	public static int iniDir;

	[NonSerialized]
	public static bool PistaInvalida;

	/// <summary>
	/// principal.nPista indexes this list, so reordering it changes which track a saved index
	/// loads.
	/// </summary>
	public static string[] getNomesPistas()
	{
		return new string[15]
		{
			"pista0", "pista1", "pista2", "pista3", "nova", "nova2", "Caio", "sorte", "supernova", "tijolo_celular1990",
			"FACINHO", "kamikase", "Otávio", "renato", "natal"
		};
	}

	public static void criaPecaPista(GameObject objPista, GameObject prefab, Vector3 pos, Quaternion rot)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
		gameObject.transform.parent = objPista.transform;
		gameObject.transform.localPosition = pos;
		gameObject.transform.localRotation = rot;
		// Forces unit local scale so the piece keeps the prefab's size under any parent scale.
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
