using System;

public class Core_CharacteReaderSc : UnityEngine.MonoBehaviour
{
	public Character[] CharacterData;
}

[Serializable]
public class Character
{
	public string Name = string.Empty;
	public string IOSName = string.Empty;
	public string AndroidInAppRefrence = string.Empty;
	public string InAppRefrence = string.Empty;
	public bool Bought;
}
