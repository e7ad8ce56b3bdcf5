/*
 * Initializes the Unity Ads service on supported platforms in Awake. Three seconds after Start it
 * shows one ad, with pausing requested and a result callback that only logs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class PubliScript : MonoBehaviour {
	
	void Awake () {
		
		if(Advertisement.isSupported){
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID",true);

			Debug.Log ("Funciono");
		}else{
			Debug.Log ("Fallo");
		}
		
	}
	
	// Use this for initialization
	void Start () {
		
		Debug.Log ("Empezando CORRUTINA");
		
		// The coroutine is started by its method name as a string, so renaming that method breaks
		// this call without a compile error.
		StartCoroutine ("Puta");
		
		
	}
	
	
	IEnumerator Puta () {
		
		Debug.Log ("Waiting");
		
		yield return new WaitForSeconds(3f);
		
		MuestraEsaMielda ();
		
	}
	
	
	void MuestraEsaMielda(){
		Debug.Log ("Ya deberia de mostrar el AD bitches");
        var options = new ShowOptions();
        options.pause = true;
        options.resultCallback = result => {
			Debug.Log ("YA MK?222");
        };
        Advertisement.Show(null, options); 
		
	}
	
}
