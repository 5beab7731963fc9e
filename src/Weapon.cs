/*
 * Base weapon that fires on held input with a cooldown, plays the firing animation and sound on
 * other clients by RPC, and lets subclasses override Fire and Reset.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
	protected Animator animator;
	protected PhotonView m_PhotonView;
	private int CurrentAnimState;
	public string InputString = "Fire1";
	public float RateTime = 0.5f;
	public float Damage = 33.3f;
	protected bool isShooting;
	protected bool isReloading;
	public AudioClip SoundEffect;
	public AudioClip ReloadSoundEffect;
	private PlayerController Player;

	public virtual void Awake(){
		animator = transform.GetComponent<Animator>();
		m_PhotonView = transform.GetComponent<PhotonView>();
		Player = transform.root.GetComponent<PlayerController>();
	}

	public virtual void Update(){
		// Until the player has started, input is ignored and the animator gets the last state
		// before it drops to idle 0.
		if(!Player.isStarted){
			if(animator){
				animator.SetInteger("WeaponState",CurrentAnimState);
			}
			CurrentAnimState = 0;
			return;
		}
		CurrentAnimState = 0;
		// isShooting and isReloading gate firing; Fire must clear isShooting or the weapon never
		// fires again.
		if(CnControls.CnInputManager.GetButton(InputString) && !isShooting && !isReloading){
			CurrentAnimState = 1;
			isShooting = true;
			m_PhotonView.RPC("FireRPC",PhotonTargets.Others);
			StartCoroutine(Fire());
		}
		if(animator){
			animator.SetInteger("WeaponState",CurrentAnimState);
		}
	}

	public virtual void Reset(){

	}

	[PunRPC]
	public virtual void FireRPC(){
		CurrentAnimState = 1;
		if(animator){
			animator.SetInteger("WeaponState",CurrentAnimState);
		}
		if(SoundEffect){
			GetComponent<AudioSource>().PlayOneShot(SoundEffect);
		}
	}

	protected virtual IEnumerator Fire(){
		yield return new WaitForSeconds(RateTime);
		isShooting = false;
	}
}
