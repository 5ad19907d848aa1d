/*
 * Holds two object references set by the menu scene's builder; no behaviour.
 */
using UnityEngine;

public class MenuController1 : MonoBehaviour {
	public GameObject Unlocklevel ;
	public GameObject compaign1 ;
}
