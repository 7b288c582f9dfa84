/*
 * Keeps one ad callback object across scenes, shows full-screen ad "10" one second after Awake,
 * and runs a one-shot callback when handleResult receives "1". ShowDelayFullScreen shows a given
 * ad after a real-time wait, which CancelPauseAd can stop before it ends.
 */
using UnityEngine;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour {
	private System.Action callback;

	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance
	{
		get
		{
			return mInstance;
		}
	}

	void Awake()
	{
		Debug.Log ("+++AdVedioCallBack Awake: ");
		StartCoroutine (IEShowFirstAd());
		mInstance = this;
		GameObject.DontDestroyOnLoad (gameObject);
	}
	
	public void handleResult(string result)
	{
		Debug.Log ("+++AdVedioCallBack handleResult: "+result);
		if(!string.IsNullOrEmpty (result))
		{
			int resultNum = int.Parse(result);
			if(resultNum == 1)
			{
				Debug.Log ("+++AdVedioCallBack");
				if(callback != null)
				{
					callback ();
					callback = null;
				}
			}
		}
	}
	
	public void SetCallback(System.Action action)
	{
		callback = action;
	}

	IEnumerator IEShowFirstAd(){
		yield return new WaitForSeconds (1.0f);
		ShowFirstAd ();
	} 

	public void ShowFirstAd(){
		Adunion4Unity.Instance.ShowFullScreenAd ("10");
	}

	IEnumerator IEShowDelay(string adNumber){
		float time = 0;
		Debug.Log ("+++ IEnumerator IEShowDelay()");
		if (adNumber == "11") {
			time = 5f;
		} else {
			time = 0.2f;
		}
		while (true) 
		{
			// Time.realtimeSinceStartup ignores timeScale, so the wait (5 s for ad "11", 0.2 s
			// otherwise) still runs while the game is paused.
			float startTime = Time.realtimeSinceStartup+time;
			while(Time.realtimeSinceStartup<startTime)
			{
				yield return 0;
			}
			Adunion4Unity.Instance.ShowFullScreenAd (adNumber);
			Debug.Log("+++ Show Delay Ad after "+time+" seconds");
			this.StopCoroutine ("IEShowDelay");
		}
		
	}
	
	public void ShowDelayFullScreen(string adNumber){
		Debug.Log ("+++ void ShowDelayFullScreen(string adNumber)");
		// Started by name so that StopCoroutine("IEShowDelay") can stop it.
		StartCoroutine ("IEShowDelay",adNumber);
	}
	
	public void CancelPauseAd(){
		Debug.Log ("+++ void CancelPauseAd()");
		StopCoroutine ("IEShowDelay");
	}
}
