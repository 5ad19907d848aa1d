// Stand-in for the FPS weapon package's weapon component: the ammunition counts that the SDK's refill writes.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public int ammo;
	public int bulletsLeft;
}
