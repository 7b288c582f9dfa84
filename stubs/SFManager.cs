// Stand-in for the split-testing service (UnitySplitForce): there is no such service here, so Init
// answers through initCallback that it failed to start.
using System;
using System.Collections;
using UnityEngine;

namespace UnitySplitForce
{
	public class SFManager
	{
		private static SFManager mInstance;
		public Action<bool, Hashtable> initCallback;

		public static SFManager Instance
		{
			get
			{
				if (mInstance == null) mInstance = new SFManager();
				return mInstance;
			}
		}

		public static void Init(string appId, string appKey)
		{
			Debug.Log("SFManager: no split-testing service for " + appId);
			if (Instance.initCallback != null) Instance.initCallback(true, new Hashtable());
		}
	}
}
