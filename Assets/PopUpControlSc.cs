using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens popups from their prefabs by index; ClosePopUp removes the last one opened.
/// </summary>
public class PopUpControlSc : MonoBehaviour
{
	public GameObject[] PopUps;
	private List<GameObject> openPopUps = new List<GameObject>();

	public void CallPopUp(int index)
	{
		openPopUps.Add((GameObject)Instantiate(PopUps[index], PopUps[index].transform.position, PopUps[index].transform.rotation));
	}

	public IEnumerator ClosePopUp()
	{
		if (openPopUps.Count > 0)
		{
			Destroy(openPopUps[openPopUps.Count - 1]);
			openPopUps.RemoveAt(openPopUps.Count - 1);
		}
		yield break;
	}
}
