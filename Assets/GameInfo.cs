using UnityEngine;

public static class GameInfo
{
	public static Transform PlayerT;
	public static Menu_MainMenuSc MainMenu;
}
