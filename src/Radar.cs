/*
 * Puts a copy of the blip prefab under each active Enemy-tagged object and keeps every copy, so
 * DestroypreviousRadarPrefabs can remove them all and empty the list.
 */
using UnityEngine;
using System.Collections.Generic ; 

public class Radar : MonoBehaviour {
	public GameObject radarprefab ;
	List<GameObject> radarPrefabs = new List<GameObject> ();

	public void DestroypreviousRadarPrefabs(){
		foreach(GameObject blip in radarPrefabs){
			Destroy(blip) ;
		}
		radarPrefabs.Clear() ;
	}
	public void callFunction(){
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
			GameObject blip = Instantiate(radarprefab) ;
			blip.transform.parent = enemy.transform ;
			radarPrefabs.Add(blip) ;
		}
	}
}
