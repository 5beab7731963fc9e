// Stand-in for the uBuild house-building kit, with the project's added member (EscenaDeJuego): only what the house
// saver uses. The manager's catalogue of pieces (a prefab per type), the build layers (floors) holding their placed
// pieces, and the marker on each placed piece (its type and layer). Plain: build mode is a flag; no camera is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class uBuildManager : MonoBehaviour
{
    [Serializable]
    public class Piece
    {
        public GameObject prefab;
    }

    public Piece[] pieces;
    /// <summary>Project's: in a game scene, build mode is not entered.</summary>
    public bool EscenaDeJuego;
    public bool buildMode;

    public void buildModeTrue() => buildMode = true;
    public void changeCamera(bool buildCamera) { }
}

public class Layers : MonoBehaviour
{
    [Serializable]
    public class Layer
    {
        public string name;
        public List<GameObject> layerPieces = new List<GameObject>();
    }

    public List<Layer> layers = new List<Layer>();
}

public class PieceTrigger : MonoBehaviour
{
    public int type;
    public int layer;
}
