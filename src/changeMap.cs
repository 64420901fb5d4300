/*
 * Each click on this object's collider cycles a map camera through three modes: shown at follow
 * distance 0, shown at distance 1, then hidden. The mode index is static, and Start reapplies it
 * on load.
 */
using UnityEngine;

[System.Serializable]
public class changeMap : MonoBehaviour {
	public Camera cameraMapa;

	[System.NonSerialized]
	public static int ordinal=0;
	
	void Start(){
		goChangeMap();
	}
	
	void OnMouseDown(){
		ordinal+=1;
		if(ordinal>2)
			ordinal=0;
		
		Debug.Log("camera ordinal "+ordinal);
		goChangeMap();
	}
	
	public virtual void goChangeMap(){
		switch(ordinal){
		case 0:
			cameraMapa.active = true;
			cameraMapa.GetComponent<CameraSmoothFollow>().distance = 0;
			break;
		case 1:
			cameraMapa.active = true;
			cameraMapa.GetComponent<CameraSmoothFollow>().distance = 1;
			break;
		case 2:
			cameraMapa.active = false;
			break;
		}
	}
}
