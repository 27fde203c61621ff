/*
 * MonoBehaviour whose only method, Start, is empty.
 */
using UnityEngine;

public class MoPubTest : MonoBehaviour
{
	void Start ()
	{	
	}
}
