/*
 * An empty subclass of bl_PhotonHelper that adds no members of its own.
 */
using UnityEngine;
public class Silla : bl_PhotonHelper
{
    
}
