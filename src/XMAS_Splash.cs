/*
 * A splash screen that waits durationOfScene seconds after Start, then loads the scene at build
 * index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class XMAS_Splash : MonoBehaviour {

	public float durationOfScene;

	// Use this for initialization
	void Start () {
		StartCoroutine (TimerCoroutine ());
	}

	IEnumerator TimerCoroutine ()
	{
		yield return new WaitForSeconds (durationOfScene);
		SceneManager.LoadScene (1);
	}
}
