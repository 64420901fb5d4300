/*
 * Sets up a race scene: it restores and saves the main car's colour and the player name, loads the
 * selected track under objPista, and places five bot cars and the player's car on the starting
 * grid facing the start direction. Static fields keep the colour, name and track index across
 * scene loads. Car placement relies on pista.carregaPista having filled pista.Posicao and
 * pista.iniDir first.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class principal : MonoBehaviour
{
	public Material carro;

	public GameObject objPista;

	[NonSerialized]
	public static Color corPrincipal = new Color(0f, 0f, 0f, 1f);

	[NonSerialized]
	public static string nomePrincipal = string.Empty;

	[NonSerialized]
	public static int nPista;

	[NonSerialized]
	public static string[] nomesPistas;

	[NonSerialized]
	public static int voltas = 2;

	public virtual void Start()
	{
		// Opaque black is the static's starting value and is taken to mean no colour has been
		// chosen yet, so the saved one is read instead; a car painted exactly black cannot be told
		// apart and is re-read every time.
		if (corPrincipal == new Color(0f, 0f, 0f, 1f))
		{
			lePreferenciaCor();
		}
		carro.SetColor("_Color", corPrincipal);
		// Written back at once, so the colour shown now is what lePreferenciaCor reads later.
		gravaPreferenciaCor();
		PlayerPrefs.SetString("nome_principal", nomePrincipal);
		nomesPistas = pista.getNomesPistas();
		// nPista indexes the fifteen names from getNomesPistas; loading also fills Posicao and
		// iniDir, which the placement below reads.
		pista.carregaPista(objPista, nomesPistas[nPista]);
		// Bots 1 to 5 take grid slots 1 to 5 and the player slot 6, which is 15 units behind the
		// start piece and right of centre. For each car only the y angle is replaced with iniDir;
		// its x and z tilt are kept.
		Transform carroBot1 = objPista.transform.FindChild("carroBot1");
		carroBot1.localPosition = pista.Posicao[1];
		Quaternion localRotation = carroBot1.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.y = pista.iniDir;
		localRotation.eulerAngles = eulerAngles;
		carroBot1.localRotation = localRotation;
		Transform carroBot2 = objPista.transform.FindChild("carroBot2");
		carroBot2.localPosition = pista.Posicao[2];
		Quaternion localRotation2 = carroBot2.localRotation;
		Vector3 eulerAngles2 = localRotation2.eulerAngles;
		eulerAngles2.y = pista.iniDir;
		localRotation2.eulerAngles = eulerAngles2;
		carroBot2.localRotation = localRotation2;
		Transform carroBot3 = objPista.transform.FindChild("carroBot3");
		carroBot3.localPosition = pista.Posicao[3];
		Quaternion localRotation3 = carroBot3.localRotation;
		Vector3 eulerAngles3 = localRotation3.eulerAngles;
		eulerAngles3.y = pista.iniDir;
		localRotation3.eulerAngles = eulerAngles3;
		carroBot3.localRotation = localRotation3;
		Transform carroBot4 = objPista.transform.FindChild("carroBot4");
		carroBot4.localPosition = pista.Posicao[4];
		Quaternion localRotation4 = carroBot4.localRotation;
		Vector3 eulerAngles4 = localRotation4.eulerAngles;
		eulerAngles4.y = pista.iniDir;
		localRotation4.eulerAngles = eulerAngles4;
		carroBot4.localRotation = localRotation4;
		Transform carroBot5 = objPista.transform.FindChild("carroBot5");
		carroBot5.localPosition = pista.Posicao[5];
		Quaternion localRotation5 = carroBot5.localRotation;
		Vector3 eulerAngles5 = localRotation5.eulerAngles;
		eulerAngles5.y = pista.iniDir;
		localRotation5.eulerAngles = eulerAngles5;
		carroBot5.localRotation = localRotation5;
		Transform carroPrincipal = objPista.transform.FindChild("carroPrincipal");
		carroPrincipal.localPosition = pista.Posicao[6];
		Quaternion localRotation6 = carroPrincipal.localRotation;
		Vector3 eulerAngles6 = localRotation6.eulerAngles;
		eulerAngles6.y = pista.iniDir;
		localRotation6.eulerAngles = eulerAngles6;
		carroPrincipal.localRotation = localRotation6;
	}

	public virtual void lePreferenciaCor()
	{
		// Each channel is stored as its own string in the form gravaPreferenciaCor writes; the
		// three-argument Color gives full alpha.
		float vermelho = UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_R"));
		float verde = UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_G"));
		float azul = UnityBuiltins.parseFloat(PlayerPrefs.GetString("cor_carro_principal_B"));
		Color color = new Color(vermelho, verde, azul);
		corPrincipal = color;
		carro.SetColor("_Color", color);
	}

	public virtual void gravaPreferenciaCor()
	{
		Color color = carro.GetColor("_Color");
		PlayerPrefs.SetString("cor_carro_principal_R", color.r.ToString());
		PlayerPrefs.SetString("cor_carro_principal_G", color.g.ToString());
		PlayerPrefs.SetString("cor_carro_principal_B", color.b.ToString());
	}
}
