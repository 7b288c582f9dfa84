using System.Collections;
using UnityEngine;

/// <summary>
/// The main menu: it starts the splash's fade, and plays its animation when a character is bought.
/// </summary>
public class Menu_MainMenuSc : MonoBehaviour
{
	public MenuSplashScreen splashScreen;

	void Start()
	{
		splashScreen.Activate();
	}

	public IEnumerator BuyCharacterAnim()
	{
		GetComponent<Animation>().Play(PlayMode.StopAll);
		yield return null;
	}
}
