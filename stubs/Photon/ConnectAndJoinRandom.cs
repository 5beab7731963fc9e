// Stand-in for Photon PUN's ConnectAndJoinRandom utility script; the project keeps only an unused reference to it.
public class ConnectAndJoinRandom : Photon.MonoBehaviour { }
