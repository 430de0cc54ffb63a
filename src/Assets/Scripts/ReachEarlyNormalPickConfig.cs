/*
 * A ScriptableObject type that declares no fields, so its assets carry no data.
 */
using UnityEngine;

[System.Serializable]
public class ReachEarlyNormalPickConfig : ScriptableObject
{
}
