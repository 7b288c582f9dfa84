/*
 * On Start, applies the local scale of the entry whose language equals the system language; with
 * several matches the last one wins, and with none the scale stays unchanged.
 */
using System;
using UnityEngine;


public class LocalScaleFix : MonoBehaviour 
{
	[SerializeField] private ScaleForLanguage[] localization;
	void Start()
	{
		foreach(ScaleForLanguage item in localization)
			if(item.language.Equals(Singleton<LocalizationController>.Instance.SysLanguage))
				transform.localScale = item.localScale;
	}

	#region LocalScaleFix struct

	[Serializable]
	private struct ScaleForLanguage
	{
		public string language;
		public Vector3 localScale;
	}

	#endregion
}
