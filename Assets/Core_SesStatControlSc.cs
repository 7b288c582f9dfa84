using UnityEngine;

/// <summary>
/// The player's gems and souls as saved under Player_Gems and Player_Souls.
/// </summary>
public class Core_SesStatControlSc : MonoBehaviour
{
	public int Gems;
	public int Souls;

	public void UpdateCurrentStats()
	{
		Gems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
		Souls = IntEnc.DeSerializeFromStr("Player_Souls", 0);
	}

	public void AddGemsFromfaceBookLike(int gems)
	{
		IntEnc playerGems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
		playerGems += gems;
		playerGems.SerializeStr("Player_Gems");
		PlayerPrefs.Save();
		UpdateCurrentStats();
	}
}
