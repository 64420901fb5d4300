/*
 * Options screen for choosing a rotation axis out of three, plus an invert switch, where each
 * marker's renderer visibility is its checked state. Start loads the saved choices into the
 * markers, Update moves three bars with live accelerometer readings and handles taps, and OK
 * writes the markers back to PlayerPrefs before opening the player data menu.
 */
using System;
using UnityEngine;

[Serializable]
public class menu_opcoes : MonoBehaviour
{
	public GameObject opcao_eixo_x;
	public GameObject opcao_eixo_y;
	public GameObject opcao_eixo_z;
	public GameObject opcao_inverter;
	public GameObject opcao_quadrado_x;
	public GameObject opcao_quadrado_y;
	public GameObject opcao_quadrado_z;
	public GameObject botao_ok;

	public virtual void Start()
	{
		lePreferencias();
	}

	/// <summary>
	/// A missing or unknown rotacao_eixo falls through to x, and a missing rotacao_inverter reads
	/// as 0, so a first run shows x and not inverted.
	/// </summary>
	public virtual void lePreferencias()
	{
		desmarcaTodos();
		if (PlayerPrefs.GetString("rotacao_eixo") == "y")
		{
			opcao_eixo_y.renderer.enabled = true;
		}
		else if (PlayerPrefs.GetString("rotacao_eixo") == "z")
		{
			opcao_eixo_z.renderer.enabled = true;
		}
		else
		{
			opcao_eixo_x.renderer.enabled = true;
		}
		if (PlayerPrefs.GetInt("rotacao_inverter") > 0)
		{
			opcao_inverter.renderer.enabled = true;
		}
		else
		{
			opcao_inverter.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Writes only the axis whose marker is showing; if none is showing, the saved axis is left
	/// unchanged.
	/// </summary>
	public virtual void gravaPreferencias()
	{
		if (opcao_eixo_y.renderer.enabled)
		{
			PlayerPrefs.SetString("rotacao_eixo", "y");
		}
		if (opcao_eixo_z.renderer.enabled)
		{
			PlayerPrefs.SetString("rotacao_eixo", "z");
		}
		if (opcao_eixo_x.renderer.enabled)
		{
			PlayerPrefs.SetString("rotacao_eixo", "x");
		}
		if (opcao_inverter.renderer.enabled)
		{
			PlayerPrefs.SetInt("rotacao_inverter", 1);
		}
		else
		{
			PlayerPrefs.SetInt("rotacao_inverter", 0);
		}
	}

	public virtual void Update()
	{
		// Each bar sits at 0.9 for a zero reading and moves 0.9 per unit of acceleration, flipped
		// when invert is on. For example, acceleration.x of 0.5 puts the x bar at 1.35, or at 0.45
		// when inverted.
		int sentido = ((!opcao_inverter.renderer.enabled) ? 1 : -1);
		Vector3 posicaoX = opcao_quadrado_x.transform.position;
		posicaoX.x = 0.9f + 0.9f * Input.acceleration.x * sentido;
		opcao_quadrado_x.transform.position = posicaoX;
		Vector3 posicaoY = opcao_quadrado_y.transform.position;
		posicaoY.x = 0.9f + 0.9f * Input.acceleration.y * sentido;
		opcao_quadrado_y.transform.position = posicaoY;
		Vector3 posicaoZ = opcao_quadrado_z.transform.position;
		posicaoZ.x = 0.9f + 0.9f * Input.acceleration.z * sentido;
		opcao_quadrado_z.transform.position = posicaoZ;
		// Readings update every frame; taps are handled only on the frame the button goes down, once,
		// as this runs once a frame whatever the physics steps.
		if (!Input.GetMouseButtonDown(0))
		{
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit;
		if (!Physics.Raycast(ray, out raycastHit))
		{
			return;
		}
		// A tap on an axis clears all three before showing the one hit, so exactly one axis stays
		// marked.
		if (raycastHit.collider.Equals(opcao_eixo_x.collider))
		{
			desmarcaTodos();
			opcao_eixo_x.renderer.enabled = true;
		}
		if (raycastHit.collider.Equals(opcao_eixo_y.collider))
		{
			desmarcaTodos();
			opcao_eixo_y.renderer.enabled = true;
		}
		if (raycastHit.collider.Equals(opcao_eixo_z.collider))
		{
			desmarcaTodos();
			opcao_eixo_z.renderer.enabled = true;
		}
		if (raycastHit.collider.Equals(opcao_inverter.collider))
		{
			opcao_inverter.renderer.enabled = !opcao_inverter.renderer.enabled;
		}
		if (raycastHit.collider.Equals(botao_ok.collider))
		{
			gravaPreferencias();
			Application.LoadLevel("menu_dados_jogador");
		}
	}

	/// <summary>
	/// Leaves the invert marker alone, since it is independent of the axis choice.
	/// </summary>
	public virtual void desmarcaTodos()
	{
		opcao_eixo_x.renderer.enabled = false;
		opcao_eixo_y.renderer.enabled = false;
		opcao_eixo_z.renderer.enabled = false;
	}

	public virtual void OnMouseDown()
	{
	}
}
