/*
 * Counts laps with two overlapping triggers. Entering "depois" while inside "antes" adds a lap,
 * and leaving "depois" while still inside "antes" removes one, so backing out or driving the wrong
 * way cancels it.
 */
using UnityEngine;

[System.Serializable]
public class contaVoltas : MonoBehaviour {
	
	bool passouAntes=false;
	bool passouDepois=false;
	public int voltas=0;
	
	void OnTriggerEnter(Collider col){ 
		if(col.name == "antes")
			passouAntes = true;
		
		if(col.name == "depois"){
			if(passouAntes && !passouDepois)
				voltas++;
			
			passouDepois = true;
		}
	}
	
	void OnTriggerExit(Collider col){
		if(col.name == "antes"){
			passouAntes = false;
		}
		
		if(col.name == "depois"){
			if(passouAntes && passouDepois)
				voltas--;
			
			
			passouDepois = false;
		}
	}
	
	void OnCollisionEnter(Collision collision){
	}
	
	void OnCollisionExit(Collision collision){
	}
}
