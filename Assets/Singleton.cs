using UnityEngine;

/// <summary>
/// The one live instance of T, set by InitInstance (called from Awake); null until one exists.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T mInstance;

    public static T Instance
    {
        get { return mInstance ? mInstance : null; }
    }

    public void InitInstance()
    {
        mInstance = (T)this;
        AfterInitInstance();
    }

    public abstract void AfterInitInstance();
}
