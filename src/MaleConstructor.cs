/*
 * Dresses a male avatar from four indices into lists of shirt, hair, eye and pants items, saved in
 * PlayerPrefs under ContadorCamisa, ContadorCabello, ContadorEyes and ContadorPants. Without a
 * PhotonView, Start applies the saved indices locally. It builds new unlit materials for the body
 * and both eyes. With an owned PhotonView, Start sends the four indices as one dash-joined string
 * in a buffered RPC, and AjustarCacheRpc applies that look on every client. The Siguiente/Anterior
 * methods step to the next or previous unlocked item, show it and save its index. Seleccionar
 * stores a character value and asks the loader to open "lobby".
 */
using System.Collections.Generic;
using UnityEngine;

public class MaleConstructor : MonoBehaviour
{
		/// <summary>
		/// GuardaM is built from UnlitShader and BodyTexture and set on RutaBody; the selected
		/// shirt's mask goes into its "_AlphaTex" slot.
		/// </summary>
		[Header("BODY")]
		public Shader UnlitShader;
		public Texture BodyTexture;
		public SkinnedMeshRenderer RutaBody;
		public Material GuardaM;

		/// <summary>
		/// EyeSkinned needs at least two material slots: slot 0 holds the left eye and slot 1 the
		/// right.
		/// </summary>
		[Header("Eyes")]
		public Shader UnlitShaderEyes;
		public SkinnedMeshRenderer EyeSkinned;
		public Material SkinnedEyeR;
		public Material SkinnedEyeL;

		/// <summary>
		/// Indices into the four lists below. Start uses the saved values without range checks, so
		/// a saved value outside a list's range throws there.
		/// </summary>
		[Header("CONTADORES")]
		public int ContadorCamisa;
		public int ContadorCabello;
		public int ContadorEyes;
		public int ContadorPants;

		/// <summary>
		/// Null selects the local path in Start; otherwise only the owner sends the RPC.
		/// </summary>
		public PhotonView PV;

		/// <summary>
		/// List order defines the saved and sent indices, so every client needs the same order for
		/// RPC indices to pick the same items.
		/// </summary>
		[Header("LISTADOS OBJETOS")]
		public List<ItemCamisa> Camisas = new List<ItemCamisa>();
		public List<ItemCabello> CabellosNuevos = new List<ItemCabello>();
		public List<Ojos> EyesOjos = new List<Ojos>();
		public List<ItemPantalon> PantalonesNuevos = new List<ItemPantalon>();

	/// <summary>
	/// Parses "shirt-hair-eyes-pants", e.g. "2-0-1-3". It returns without change on null, fewer
	/// than four parts, a non-integer part or any index out of range. Parts past the fourth are
	/// ignored.
	/// </summary>
	[PunRPC]
	void AjustarCacheRpc(string Datos)
	{
		if (Datos == null)
		{
			return;
		}
		string[] separateDatos = Datos.Split('-');
		int IndiceCamisa;
		int IndiceCabello;
		int IndiceEyes;
		int IndicePants;
		if (separateDatos.Length < 4
			|| !int.TryParse(separateDatos[0], out IndiceCamisa)
			|| !int.TryParse(separateDatos[1], out IndiceCabello)
			|| !int.TryParse(separateDatos[2], out IndiceEyes)
			|| !int.TryParse(separateDatos[3], out IndicePants))
		{
			return;
		}
		if (IndiceCamisa < 0 || IndiceCamisa >= Camisas.Count
			|| IndiceCabello < 0 || IndiceCabello >= CabellosNuevos.Count
			|| IndiceEyes < 0 || IndiceEyes >= EyesOjos.Count
			|| IndicePants < 0 || IndicePants >= PantalonesNuevos.Count)
		{
			return;
		}

		// Fresh eye materials are placed into a copy of sharedMaterials and assigned back as one
		// array.
		SkinnedEyeR = new Material(UnlitShaderEyes);
		SkinnedEyeL = new Material(UnlitShaderEyes);

		Material[] MaterialesOjos = EyeSkinned.sharedMaterials;
		MaterialesOjos[0] = SkinnedEyeL;
		MaterialesOjos[1] = SkinnedEyeR;
		EyeSkinned.materials = MaterialesOjos;


		GuardaM = new Material(UnlitShader);
		GuardaM.mainTexture = BodyTexture;
		RutaBody.material = GuardaM;

		// Hair objects not chosen are destroyed rather than hidden; only the chosen one is
		// activated.
		for (int i = 0; i < CabellosNuevos.Count; i++)
		{
			if (IndiceCabello != i)
			{
				Destroy(CabellosNuevos[i].Item);
			}
			else
			{
				CabellosNuevos[i].Item.SetActive(true);
			}

		}

		// Only the chosen shirt object is activated here; other shirts keep whatever active state
		// they had.
		GuardaM.SetTexture("_AlphaTex", Camisas[IndiceCamisa].Mask);
		Camisas[IndiceCamisa].Item.SetActive(true);

		EyeSkinned.materials[0].mainTexture = EyesOjos[IndiceEyes].EyeL;
		EyeSkinned.materials[1].mainTexture = EyesOjos[IndiceEyes].EyeR;
		SkinnedEyeL.mainTexture = EyesOjos[IndiceEyes].EyeL;
		SkinnedEyeR.mainTexture = EyesOjos[IndiceEyes].EyeR;

		// Same destroy-or-activate pass as for hair, applied to pants.
		for (int i = 0; i < PantalonesNuevos.Count; i++)
		{
			if (IndicePants != i)
			{
				Destroy(PantalonesNuevos[i].Item);
			}
			else
			{
				PantalonesNuevos[i].Item.gameObject.SetActive(true);
			}

		}

	}

    void Start ()
	{
		if (PV == null)
		{
			ContadorCamisa = PlayerPrefs.GetInt("ContadorCamisa");
			ContadorCabello = PlayerPrefs.GetInt("ContadorCabello");
			ContadorEyes = PlayerPrefs.GetInt("ContadorEyes");
			ContadorPants = PlayerPrefs.GetInt("ContadorPants");


			// GuardaM must exist before the shirt mask is written into it below.
			GuardaM = new Material(UnlitShader);
			GuardaM.mainTexture = BodyTexture;
			RutaBody.material = GuardaM;


			CabellosNuevos[ContadorCabello].Item.SetActive(true);


			SkinnedEyeR = new Material(UnlitShaderEyes);
			SkinnedEyeL = new Material(UnlitShaderEyes);



			// Slots 0 and 1 are replaced in a copy, then the whole array is reassigned.
			Material[] MaterialesOjos = EyeSkinned.sharedMaterials;
			MaterialesOjos[0] = SkinnedEyeL;
			MaterialesOjos[1] = SkinnedEyeR;
			EyeSkinned.materials = MaterialesOjos;
			EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyes].EyeL;
			EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyes].EyeR;
			SkinnedEyeL.mainTexture = EyesOjos[ContadorEyes].EyeL;
			SkinnedEyeR.mainTexture = EyesOjos[ContadorEyes].EyeR;


			GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisa].Mask);
			Camisas[ContadorCamisa].Item.SetActive(true);


			PantalonesNuevos[ContadorPants].Item.SetActive(true);
		}
		else if (PV.isMine)
		{
			// PlayerPrefs.GetInt returns 0 for missing keys, so a fresh player sends "0-0-0-0";
			// saved 3,1,0,2 gives "3-1-0-2".
			string DatosF = PlayerPrefs.GetInt("ContadorCamisa") + "-" + PlayerPrefs.GetInt("ContadorCabello") + "-" + PlayerPrefs.GetInt("ContadorEyes") + "-" + PlayerPrefs.GetInt("ContadorPants");
			// AllBufferedViaServer routes the call through the server to everyone, the sender
			// included, and buffers it so players joining later also receive it.
			PV.RPC("AjustarCacheRpc", PhotonTargets.AllBufferedViaServer, DatosF);
		}

	}


	/// <summary>
	/// Searches forward from the current index for the first unlocked item. If none is found, the
	/// index stays. Example: unlocked {0,1,3} of 5, current 1 → 3; from 3 it stays 3. It then hides
	/// all pants, shows the chosen one and saves the index.
	/// </summary>
	public void SiguientePants()
	{
		int ValorActual = ContadorPants;
		for (int i = ValorActual+1; i < PantalonesNuevos.Count; i++)
		{
			if (PantalonesNuevos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorPants = i;
				break;
			}
		}
		for (int j = 0; j < PantalonesNuevos.Count; j++)
		{
			PantalonesNuevos[j].Item.SetActive(false);
		}

		PantalonesNuevos[ContadorPants].Item.SetActive(true);
		PlayerPrefs.SetInt("ContadorPants", ContadorPants);
	}

	/// <summary>
	/// Mirror of SiguientePants, searching backward; at index 0, or with no earlier unlocked item,
	/// the index stays.
	/// </summary>
	public void AnteriorPants()
	{
		int ValorActual = ContadorPants;
		for (int i = ValorActual - 1; i >= 0; i--)
		{
			if (PantalonesNuevos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorPants = i;
				break;
			}
		}
		for (int j = 0; j < PantalonesNuevos.Count; j++)
		{
			PantalonesNuevos[j].Item.SetActive(false);
		}

		PantalonesNuevos[ContadorPants].Item.SetActive(true);
		PlayerPrefs.SetInt("ContadorPants", ContadorPants);

	}

	/// <summary>
	/// Eyes have no objects to toggle; the choice is applied only as textures on material slots 0
	/// and 1.
	/// </summary>
	public void AnteriorEyes()
	{
		int ValorActual = ContadorEyes;
		for (int i = ValorActual - 1; i >= 0; i--)
		{
			if (EyesOjos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorEyes = i;
				break;
			}
		}

		
		EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyes].EyeL;
		EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyes].EyeR;
		PlayerPrefs.SetInt("ContadorEyes", ContadorEyes);

	}

	public void SiguienteEyes()
	{
		int ValorActual = ContadorEyes;
		for (int i = ValorActual + 1; i < EyesOjos.Count; i++)
		{
			if (EyesOjos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorEyes = i;
				break;
			}
		}

		EyeSkinned.materials[0].mainTexture = EyesOjos[ContadorEyes].EyeL;
		EyeSkinned.materials[1].mainTexture = EyesOjos[ContadorEyes].EyeR;
		PlayerPrefs.SetInt("ContadorEyes", ContadorEyes);

	}

	/// <summary>
	/// Also writes the shirt mask into GuardaM, so GuardaM must already exist, as it does after
	/// Start's local path.
	/// </summary>
	public void SiguienteCamisa()
	{
		int ValorActual = ContadorCamisa;
		for (int i = ValorActual + 1; i < Camisas.Count; i++)
		{
		if (Camisas[i].Desbloqueado == true)
			 {
					Debug.Log(i);
					ContadorCamisa = i;
					break;
			 }
		}
			for (int j = 0; j < Camisas.Count; j++)
			{
				Camisas[j].Item.SetActive(false);
			}

			GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisa].Mask);
			Camisas[ContadorCamisa].Item.SetActive(true);
			PlayerPrefs.SetInt("ContadorCamisa", ContadorCamisa);
	}



	public void AnteriorCamisa()
	{
		int ValorActual = ContadorCamisa;
		for (int i = ValorActual - 1; i >= 0  ; i--)
		{
			if (Camisas[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorCamisa = i;
				break;
			}
		}
		for (int j = 0; j< Camisas.Count; j++)
		{
			Camisas[j].Item.SetActive(false);
		}

		GuardaM.SetTexture("_AlphaTex", Camisas[ContadorCamisa].Mask);
		Camisas[ContadorCamisa].Item.SetActive(true);
		PlayerPrefs.SetInt("ContadorCamisa", ContadorCamisa);

	}


	/// <summary>
	/// SetStyle runs before ChangeToScene, so the prefab name is stored before the load is
	/// requested. Both calls need an object named "Looader Manager(Clone)" in the scene.
	/// </summary>
	public void Seleccionar()
	{
		PlayerPrefs.SetString("Personaje", "0-29");
		GameObject.Find("Looader Manager(Clone)").GetComponent<LO_SelectStyle>().SetStyle ("Stock_Style_Virtual");
		GameObject.Find("Looader Manager(Clone)").GetComponent<LO_LoadScene>().ChangeToScene ("lobby");
	}


    /// <summary>
    /// Same forward search, hide-all and save steps as SiguientePants, applied to hair.
    /// </summary>
    public void SiguienteCabello()
    {
		int ValorActual = ContadorCabello;
		for (int i = ValorActual + 1; i < CabellosNuevos.Count; i++)
		{
			if (CabellosNuevos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorCabello = i;
				break;
			}
		}
		for (int j = 0; j < CabellosNuevos.Count; j++)
		{
			CabellosNuevos[j].Item.SetActive(false);
		}

		CabellosNuevos[ContadorCabello].Item.SetActive(true);
		PlayerPrefs.SetInt("ContadorCabello", ContadorCabello);
	}



	/// <summary>
	/// Backward counterpart of SiguienteCabello; stays put at index 0 or when no earlier hair is
	/// unlocked.
	/// </summary>
	public void AnteriorCabello()
	{
		int ValorActual = ContadorCabello;
		for (int i = ValorActual - 1; i >= 0; i--)
		{
			if (CabellosNuevos[i].Desbloqueado == true)
			{
				Debug.Log(i);
				ContadorCabello = i;
				break;
			}
		}
		for (int j = 0; j < CabellosNuevos.Count; j++)
		{
			CabellosNuevos[j].Item.SetActive(false);
		}

		CabellosNuevos[ContadorCabello].Item.SetActive(true);
		PlayerPrefs.SetInt("ContadorCabello", ContadorCabello);
	}
}

/// <summary>
/// Desbloqueado is checked only by the navigation methods; Start and AjustarCacheRpc apply any
/// index regardless.
/// </summary>
[System.Serializable]
public class ItemCamisa
{
	public Texture Mask;
	public GameObject Item;
	public bool Desbloqueado;
}
/// <summary>
/// Item is toggled by navigation and destroyed by AjustarCacheRpc when not chosen.
/// </summary>
[System.Serializable]
public class ItemCabello
{
	public GameObject Item;
	public bool Desbloqueado;
}

/// <summary>
/// Same roles as ItemCabello, for pants.
/// </summary>
[System.Serializable]
public class ItemPantalon
{

	public GameObject Item;
	public bool Desbloqueado;
}

/// <summary>
/// EyeL goes to material slot 0 and EyeR to slot 1.
/// </summary>
[System.Serializable]
public class Ojos
{
	public Texture EyeR;
	public Texture EyeL;
	public bool Desbloqueado;
}
