/*
 * Loads the scene named by the static level field on start.
 */
using UnityEngine;

[System.Serializable]
public class menu_carregando : MonoBehaviour {
	
	[System.NonSerialized]
	public static string level="";
	
	void Start () {
		Application.LoadLevel(level);
	}
}
