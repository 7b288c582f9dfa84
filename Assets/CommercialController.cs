/// <summary>
/// Whether the internet connection is valid and a rewarded video is loaded.
/// </summary>
public class CommercialController : Singleton<CommercialController>
{
    public bool isInternetConnectionValid;
    public bool isRewardedVideoAdvertisementLoaded;

    public override void AfterInitInstance() { }

    private void Awake()
    {
        InitInstance();
    }
}
