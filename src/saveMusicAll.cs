/*
 * Holds an array of audio clips set in the Unity inspector.
 */
using UnityEngine;

public class saveMusicAll : MonoBehaviour {

	public AudioClip[] audioArray;

}
