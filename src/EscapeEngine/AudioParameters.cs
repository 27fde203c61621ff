/*
 * Serializable bundle of clip settings passed to a sound handler.
 */
using UnityEngine;

namespace EscapeEngine {
	[System.Serializable]
	public class AudioParameters {
		public AudioClip clip;
		public float volume;
		public float pitch;
		public bool loop;
	}
}
