using System;

/// <summary>
/// Holds the current challenge; none counts as difficulty 0 for its readers.
/// </summary>
public class ChallengeController : Singleton<ChallengeController>
{
    public Challenge challenge;

    public override void AfterInitInstance() { }

    private void Awake()
    {
        InitInstance();
    }
}

[Serializable]
public class Challenge
{
    public int difficulty;
}
