/*
 * Keeps blue and red team scores in the room's shared custom properties and mirrors them to two
 * labels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TeamScoreboard : MonoBehaviour {
	public Text TeamBlue; //Blue text
	public Text TeamRed; // Red text
	public int BlueScore; //Current blue score
	public int RedScore; //Current red score

	private void Start(){
		// Seeds local totals from the room so a late joiner continues the current score instead of
		// starting at zero.
		if(PhotonNetwork.room.customProperties.ContainsKey("bs") && PhotonNetwork.room.customProperties.ContainsKey("rs")){
			BlueScore = (int)PhotonNetwork.room.customProperties["bs"];
			RedScore = (int)PhotonNetwork.room.customProperties["rs"];
		}
		// The labels poll the room properties every 0.2 s rather than reading the local fields.
		InvokeRepeating("UpdateText",0,0.2f);
	}

	public void SetScore(int blue,int red){
		// Adds deltas, e.g. 4–2 with SetScore(1,0) becomes 5–2, then publishes both totals.
		BlueScore += blue;
		RedScore += red;
		PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable(){{"bs",BlueScore}});
		PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable(){{"rs",RedScore}});
	}

	private void UpdateText(){
		if(PhotonNetwork.room.customProperties.ContainsKey("bs") && PhotonNetwork.room.customProperties.ContainsKey("rs")){
			if(TeamBlue){
				TeamBlue.text = PhotonNetwork.room.customProperties["bs"].ToString();
			}
			
			if(TeamRed){
				TeamRed.text = PhotonNetwork.room.customProperties["rs"].ToString();
			}
		}
	}
}
