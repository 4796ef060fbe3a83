/*
 * Inspector-filled arrays: other handlers index sounds by SND_ constants and musics by MUS_
 * constants.
 */
using UnityEngine;

public class PrefabStore : MonoBehaviour
{
	public GameObject[] prefabs;
	public AudioClip[] sounds;
	public AudioClip[] musics;
}
