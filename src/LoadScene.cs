/*
 * Waits in Update until FBManager.Shared.FBcomplete is true or five seconds pass, then runs a
 * coroutine that loads "TestScene" asynchronously and copies its progress into ScriptPercent each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadScene : MonoBehaviour {
	private AsyncOperation async;
	public float ScriptPercent;

	private float dtTime = 0.0f;
	private bool IsLoadGame = false;
	private bool CallScene = false;

	private float fTime;

	public IEnumerator StartLoad( string strSceneName)
	{
		if (IsLoadGame == false) {
			IsLoadGame = true;
			async = Application.LoadLevelAsync(strSceneName);
			while (!async.isDone) {
				ScriptPercent = async.progress;
				yield return true;
			}          
		}
	}

	private void Update () {
		fTime += Time.deltaTime;
		// Because && binds tighter than ||, the false CallScene check guards both triggers, so the
		// load starts once.
		if (CallScene == false && FBManager.Shared.FBcomplete || CallScene == false && fTime > 5.0f ) {
			StartCoroutine("StartLoad","TestScene");
			CallScene = true;
		}
	}
}
