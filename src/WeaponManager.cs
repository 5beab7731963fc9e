/*
 * Switches which child weapon is active and syncs the choice through the owner's "ws" player
 * property. The owner sets the property at start and on each key press, and remote copies read it
 * in Start and every LateUpdate, switching only when it changes.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour
{
	public KeyCode Key;
	protected PhotonView m_PhotonView;
	public Weapon[] Weapons;
	private int CurrentWeapon;
	public bool isStarted;

	private void Start(){
		m_PhotonView = transform.GetComponent<PhotonView>();
		if(m_PhotonView.isMine){
			m_PhotonView.owner.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "ws", CurrentWeapon } });
		} else {
			int ownerWeapon;
			if(TryGetOwnerWeapon(out ownerWeapon)){
				CurrentWeapon = ownerWeapon;
			}
		}
		SetWeapon(CurrentWeapon);
	}

	/// <summary>
	/// Fails when the property is absent, not an int, or outside the Weapons array, so remotes keep
	/// their current weapon.
	/// </summary>
	private bool TryGetOwnerWeapon(out int index){
		index = 0;
		if(!m_PhotonView.owner.customProperties.ContainsKey("ws")){
			return false;
		}
		object value = m_PhotonView.owner.customProperties["ws"];
		if(!(value is int)){
			return false;
		}
		index = (int)value;
		return index >= 0 && index < Weapons.Length;
	}

	public void Init(){
		isStarted = true;
	}

	public void Stop(){
		isStarted = false;
	}

	private void LateUpdate(){
		if(!m_PhotonView.isMine){
			int tempW;
			if(TryGetOwnerWeapon(out tempW)){
				if(CurrentWeapon != tempW){
					CurrentWeapon = tempW;
					SetWeapon(CurrentWeapon);
				}
			}
			return;
		}
		if(!isStarted){
			return;
		}
		if(Input.GetKeyDown(Key)){
			CurrentWeapon++;
			// Wraps around: with 3 weapons, index 2 advances to 0.
			if(CurrentWeapon >= Weapons.Length){
				CurrentWeapon = 0;
			}
			SetWeapon(CurrentWeapon);
			m_PhotonView.owner.SetCustomProperties(new ExitGames.Client.Photon.Hashtable() { { "ws", CurrentWeapon } });
		}
	}

	public void Reset(){
		for(int i = 0; i < Weapons.Length; i++){
			Weapons[i].Reset();
		}
	}

	private void SetWeapon(int val){
		// All weapons are deactivated before the chosen one is enabled, so only one stays active.
		for(int i = 0; i < Weapons.Length; i++){
			Weapons[i].gameObject.SetActive(false);
		}
		Weapons[val].gameObject.SetActive(true);
	}
}
