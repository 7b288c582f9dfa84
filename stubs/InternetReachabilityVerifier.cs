// Stand-in for the reachability plug-in: while Checking, it settles from whether the machine has a
// network interface up.
using System.Net.NetworkInformation;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
	public enum Status
	{
		Checking,
		NetAvailable,
		Failed
	}

	public Status status;

	void Update()
	{
		if (status == Status.Checking)
			status = NetworkInterface.GetIsNetworkAvailable() ? Status.NetAvailable : Status.Failed;
	}
}
