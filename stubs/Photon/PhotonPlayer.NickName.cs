// Stand-in for Photon PUN classic (1.x): a player's nickname (PhotonNetwork.playerName on that player's client),
// as Juego1/GameManager names the round's winner by the owner of the last runner.
public partial class PhotonPlayer
{
    public string NickName => m_name;
}
