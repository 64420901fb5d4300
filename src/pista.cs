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
	public static byte[,] PQuads = new byte[255, 255];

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

	/// <summary>
	/// Size of one grid cell, and so of one track piece, in world units.
	/// </summary>
	[NonSerialized]
	public static int TAMANHO = 10;

	/// <summary>
	/// Loads Resources/pistas/&lt;nome&gt;.txt: one line a row, row 0 the north edge, one character a
	/// cell: ' ' empty, '-' a straight east-west, '|' a straight north-south, '+' a curve between its
	/// two neighbouring track cells, and '^' '>' 'v' '&lt;' the start piece, the race running north,
	/// east, south or west. With no file or no start piece PistaInvalida stays true.
	/// </summary>
	public static void carregaPista(GameObject objPista, string nome)
	{
		PistaInvalida = true;
		TextAsset arquivo = (TextAsset)Resources.Load("pistas/" + nome, typeof(TextAsset));
		if (arquivo == null)
		{
			return;
		}
		string[] linhas = arquivo.text.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		prefabReta = (GameObject)Resources.Load("reta", typeof(GameObject));
		prefabCurva = (GameObject)Resources.Load("curva", typeof(GameObject));
		prefabLargada = (GameObject)Resources.Load("largada", typeof(GameObject));
		rows = linhas.Length;
		cols = 0;
		foreach (string linha in linhas)
		{
			cols = Math.Max(cols, linha.Length);
		}
		Vector3 largada = new Vector3();
		for (int row = 0; row < rows; row++)
		{
			for (int col = 0; col < cols; col++)
			{
				char peca = ehPista(linhas, row, col) ? linhas[row][col] : ' ';
				PQuads[row, col] = (byte)peca;
				Vector3 pos = new Vector3(col * TAMANHO, 0f, -row * TAMANHO);
				int sentido = "^>v<".IndexOf(peca);
				if (sentido >= 0)
				{
					iniDir = sentido * 90;
					largada = pos;
					PistaInvalida = false;
					criaPecaPista(objPista, prefabLargada, pos, Quaternion.Euler(0f, iniDir, 0f));
				}
				else if (peca == '|' || peca == '-')
				{
					criaPecaPista(objPista, prefabReta, pos, Quaternion.Euler(0f, (peca == '-') ? 90 : 0, 0f));
				}
				else if (peca == '+')
				{
					// At 0 the curve joins north and east; each 90 degrees turns it a quarter clockwise.
					bool norte = ehPista(linhas, row - 1, col);
					bool leste = ehPista(linhas, row, col + 1);
					criaPecaPista(objPista, prefabCurva, pos, Quaternion.Euler(0f, norte ? (leste ? 0 : 270) : (leste ? 90 : 180), 0f));
				}
			}
		}
		// The starting grid: two cars a row behind the start line, odd ones left of the centre line,
		// 1 on pole.
		Vector3 frente = Quaternion.Euler(0f, iniDir, 0f) * Vector3.forward;
		Vector3 lado = Quaternion.Euler(0f, iniDir + 90, 0f) * Vector3.forward;
		for (int i = 1; i <= 10; i++)
		{
			Posicao[i] = largada - frente * (TAMANHO / 2f * ((i + 1) / 2)) + lado * ((i % 2 == 1) ? -2f : 2f);
		}
	}

	private static bool ehPista(string[] linhas, int row, int col)
	{
		return row >= 0 && row < linhas.Length && col >= 0 && col < linhas[row].Length && linhas[row][col] != ' ';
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
