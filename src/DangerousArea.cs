/*
 * Watches for objects tagged Player entering or leaving this trigger volume through Unity's
 * trigger callbacks.
 */
using UnityEngine;

public class DangerousArea : GameElements{
	
	void OnTriggerEnter(Collider other){
		
		if(other.tag == "Player"){
			
		}
		
	}
	
	void OnTriggerExit(Collider other){
		
		if(other.tag == "Player"){
			
		}
		
	}
	
}
