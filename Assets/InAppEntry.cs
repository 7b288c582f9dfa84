using System;

[Serializable]
public class InAppEntry
{
	public string Description = string.Empty;
	public string SubDescription = string.Empty;
	public string DisplayPrice = string.Empty;
	public string AndroidReferenceId = string.Empty;
	public string AmazonReferenceId = string.Empty;
	public string ReferenceId = string.Empty;
	public InAppType Type;
	public int Value;
}

public enum InAppType
{
	Gems,
	Souls,
	Character,
	StartUp,
	Sondoor
}
