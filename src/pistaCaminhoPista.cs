/*
 * Holds an angle, a speed, and top and left integers for each pista path slot.
 */
using System;
using UnityEngine;

[Serializable]
public class pistaCaminhoPista : MonoBehaviour
{
	public int Angulo;

	public int Velocidade;

	public int Top;

	public int left;
}
