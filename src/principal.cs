using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class principal : MonoBehaviour
{
	/// <summary>
	/// Shared material for the player's car; its _Color is both shown and saved.
	/// </summary>
	public Material carro;

	public GameObject objPista;

	/// <summary>
	/// Opaque black marks "no colour chosen yet"; a player who actually picks pure black gets the
	/// saved colour again.
	/// </summary>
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
		if (corPrincipal == new Color(0f, 0f, 0f, 1f))
		{
			lePreferenciaCor();
		}
		// Applies the colour, then writes it back, so a colour set by another screen is persisted
		// on race start.
		carro.SetColor("_Color", corPrincipal);
		gravaPreferenciaCor();
		PlayerPrefs.SetString("nome_principal", nomePrincipal);
		nomesPistas = pista.getNomesPistas();
		// carregaPista must run before the placement below, since it sets Posicao and iniDir.
		pista.carregaPista(objPista, nomesPistas[nPista]);
		// Each car is a child of objPista found by name; a renamed child makes FindChild return
		// null here.
		Transform transform = (objPista.transform.FindChild("carroBot1") as Transform);
		transform.localPosition = pista.Posicao[1];
		int iniDir = pista.iniDir;
		Quaternion localRotation = transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		// Only yaw is replaced, so every car faces the track's start direction and keeps its pitch
		// and roll.
		eulerAngles.y = iniDir;
		localRotation.eulerAngles = eulerAngles;
		transform.localRotation = localRotation;
		Transform transform2 = (objPista.transform.FindChild("carroBot2") as Transform);
		transform2.localPosition = pista.Posicao[2];
		int iniDir2 = pista.iniDir;
		Quaternion localRotation2 = transform2.localRotation;
		Vector3 eulerAngles2 = localRotation2.eulerAngles;
		eulerAngles2.y = iniDir2;
		localRotation2.eulerAngles = eulerAngles2;
		transform2.localRotation = localRotation2;
		Transform transform3 = (objPista.transform.FindChild("carroBot3") as Transform);
		transform3.localPosition = pista.Posicao[3];
		int iniDir3 = pista.iniDir;
		Quaternion localRotation3 = transform3.localRotation;
		Vector3 eulerAngles3 = localRotation3.eulerAngles;
		eulerAngles3.y = iniDir3;
		localRotation3.eulerAngles = eulerAngles3;
		transform3.localRotation = localRotation3;
		Transform transform4 = (objPista.transform.FindChild("carroBot4") as Transform);
		transform4.localPosition = pista.Posicao[4];
		int iniDir4 = pista.iniDir;
		Quaternion localRotation4 = transform4.localRotation;
		Vector3 eulerAngles4 = localRotation4.eulerAngles;
		eulerAngles4.y = iniDir4;
		localRotation4.eulerAngles = eulerAngles4;
		transform4.localRotation = localRotation4;
		Transform transform5 = (objPista.transform.FindChild("carroBot5") as Transform);
		transform5.localPosition = pista.Posicao[5];
		int iniDir5 = pista.iniDir;
		Quaternion localRotation5 = transform5.localRotation;
		Vector3 eulerAngles5 = localRotation5.eulerAngles;
		eulerAngles5.y = iniDir5;
		localRotation5.eulerAngles = eulerAngles5;
		transform5.localRotation = localRotation5;
		Transform transform6 = (objPista.transform.FindChild("carroPrincipal") as Transform);
		transform6.localPosition = pista.Posicao[6];
		int iniDir6 = pista.iniDir;
		Quaternion localRotation6 = transform6.localRotation;
		Vector3 eulerAngles6 = localRotation6.eulerAngles;
		eulerAngles6.y = iniDir6;
		localRotation6.eulerAngles = eulerAngles6;
		transform6.localRotation = localRotation6;
	}

	public virtual void lePreferenciaCor()
	{
		// Unset keys give empty strings; what parseFloat returns for those decides the fallback
		// colour.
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
		// ToString uses the current culture, so a comma decimal separator may not parse back the
		// same on read.
		string text = color.r.ToString();
		string text2 = color.g.ToString();
		string text3 = color.b.ToString();
		PlayerPrefs.SetString("cor_carro_principal_R", text);
		PlayerPrefs.SetString("cor_carro_principal_G", text2);
		PlayerPrefs.SetString("cor_carro_principal_B", text3);
	}
}
