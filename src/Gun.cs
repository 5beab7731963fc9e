/*
 * Networked hitscan gun with a limited magazine, driven by the base Weapon's fire loop through the
 * Fire override. The owner raycasts from the screen center, spawns effects, applies damage locally
 * and by RPC, then counts down ammo; remote copies replay the muzzle effect via FireRPC and the
 * impact effect via HitSomething. Ammo and reload progress appear on AimGUI images bound when the
 * owner's copy is enabled, and reloading runs as two chained coroutines that clear isReloading at
 * the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gun : Weapon
{
	private GameObject AimGUI;
	private Image ReloadImage;
	private Image BulletsImage;
	private Text BulletText;
	public int MaxBullets = 3;
	public int CurrentBullets;
	public float ReloadTime = 1;
	public GameObject Hit_Effect;
	public GameObject Gun_Effect;
	public LayerMask lMask;

	public override void Awake(){		// awake
		base.Awake ();					// base
		CurrentBullets = MaxBullets;	// current
		if(BulletText){
			BulletText.text = CurrentBullets.ToString() + "/" + MaxBullets.ToString();	//bullet
		}
		m_PhotonView = GetComponent<PhotonView>();	//photonview
	}

	private void OnEnable(){
		// Remote copies bind no HUD; only the owner's copy looks up and drives the aim UI.
		if(!m_PhotonView.isMine)
			return;
		
		if(AimGUI == null){
			AimGUI = GameObject.Find("Multiplayer").transform.Find("GameUI/AimGUI").gameObject;
		}

		ShowGUI(true);
		
		ReloadImage = AimGUI.transform.Find("Reload").GetComponent<Image>();
		BulletsImage = AimGUI.transform.Find("Bullets").GetComponent<Image>();
		BulletText = AimGUI.transform.Find("BulletsText").GetComponent<Text>();

		// Coroutines stop when the object is deactivated, so a reload cut off by switching weapons
		// restarts here from the bar's current fill.
		if(isReloading)
			StartCoroutine(Reload(ReloadTime));

		isShooting = false;		//shooting
		UpdateBullets();		//update
	}

	private void OnDisable(){
		if(!m_PhotonView.isMine)
			return;
		
		if(ReloadImage){
			ReloadImage.fillAmount = 0;
		}
		
		if(BulletsImage){
			BulletsImage.fillAmount = 1;
		}
		
		ShowGUI(false);
	}

	public override void Reset(){
		base.Reset();
		CurrentBullets = MaxBullets;
	}

	[PunRPC]
	public override void FireRPC(){
		base.FireRPC();
		
		if(Gun_Effect){
			Instantiate(Gun_Effect,transform.position,Quaternion.identity);
		}
	}

	protected override IEnumerator Fire(){
		if(isReloading){
			yield return null;
		}
		// raycast - camera 
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
		if(Gun_Effect){
			GameObject gunEffect = Instantiate(Gun_Effect,transform.position,Quaternion.identity);
			gunEffect.transform.SetParent(transform);
		}
		RaycastHit hit;
		//raycast
		if(Physics.Raycast(ray,out hit,Mathf.Infinity,lMask)){
			// effect
			if(Hit_Effect){
				m_PhotonView.RPC("HitSomething",PhotonTargets.Others,hit.point,hit.normal);
				// The impact effect faces the gun-to-hit direction mirrored about the surface
				// normal, like a bounce.
				Vector3 pos = hit.point - transform.position;
				Vector3 reflectPos = Vector3.Reflect(pos,hit.normal);
				Instantiate(Hit_Effect,hit.point,Quaternion.FromToRotation(Vector3.forward,reflectPos));
			}
			// damage
			Health h = hit.transform.root.GetComponent<Health>();
			// Damage goes to the Health on the hit object's root, applied here and sent to other
			// clients through that object's PhotonView.
			if(h != null){
				h.Damage(Damage,m_PhotonView.owner);
				if(h.GetComponent<PhotonView>() != null){
					h.GetComponent<PhotonView>().RPC("DamageRPC",PhotonTargets.Others,Damage,m_PhotonView.owner);
				}
			}
		}
		// amunation
		CurrentBullets--;
		// With MaxBullets 3 the third shot leaves 0 and starts the reload; Update blocks firing
		// until FillBullets clears isReloading.
		if(CurrentBullets <= 0){
			isReloading = true;
			StartCoroutine(Reload(ReloadTime));
		}
		// update
		UpdateBullets();
		// sound
		if(SoundEffect){
			GetComponent<AudioSource>().PlayOneShot(SoundEffect);
		}
		// fire rate
		yield return new WaitForSeconds(RateTime);
		// Clearing the flag only after RateTime is what spaces shots in Weapon.Update.
		isShooting = false;
	}

	[PunRPC]
	private void HitSomething(Vector3 point,Vector3 nor){
		if(Hit_Effect){
			Vector3 pos = point - transform.position;
			Vector3 reflectPos = Vector3.Reflect(pos,nor);
			Instantiate(Hit_Effect,point,Quaternion.FromToRotation(Vector3.forward,reflectPos));
		}
	}

	private void UpdateBullets(){
		if(BulletText){
			BulletText.text = CurrentBullets.ToString() + "/" + MaxBullets.ToString();
		}

		// The bar shows the fraction left, e.g. 2 of 3 bullets gives about 0.67.
		BulletsImage.fillAmount = (float)CurrentBullets / (float)MaxBullets;
	}

	private IEnumerator Reload(float time){
		// Adding deltaTime/time each frame fills the bar in about time seconds; with ReloadTime 1
		// the reload bar takes 1 s and the bullet bar a further 0.5 s.
		while(ReloadImage.fillAmount < 1){
			ReloadImage.fillAmount += Time.deltaTime / time;
			yield return null;
		}
		ReloadImage.fillAmount = 0;

		if(ReloadSoundEffect){
			GetComponent<AudioSource>().PlayOneShot(ReloadSoundEffect);
		}
		yield return StartCoroutine(FillBullets(time * 0.5f));
	}

	private IEnumerator FillBullets(float time){
		// Starts from the current fill, which is 0 after the magazine empties, and refills the
		// magazine only once the bar is full.
		while(BulletsImage.fillAmount < 1){
			BulletsImage.fillAmount += Time.deltaTime / time;
			yield return null;
		}

		CurrentBullets = MaxBullets;
		if(BulletText){
			BulletText.text = CurrentBullets.ToString() + "/" + MaxBullets.ToString();
		}
		isReloading = false;
	}

	private void ShowGUI(bool val){
		if(BulletText){
			BulletText.gameObject.SetActive(val);
		}
	}
}
