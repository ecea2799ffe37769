/*
 * Inspector entry: a prefab and how many instances ObjectPool creates for it at Awake.
 */
using UnityEngine;

[System.Serializable]
public class PrewarmData
{
	public Reusable prefab;
	public int count;
}
