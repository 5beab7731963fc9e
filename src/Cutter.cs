/*
 * Weapon subclass that only clears the shooting flag whenever it is enabled.
 */
using UnityEngine;

public class Cutter : Weapon
{
	private void OnEnable(){
		isShooting = false;
	}
}
