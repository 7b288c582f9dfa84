/*
 * A singleton of notification entry points: Awake calls InitInstance, and the AfterInitInstance
 * override adds nothing. RequestForLocalNotify only prints its own name, the scheduling, clearing
 * and lock-screen setters do nothing with their arguments, and both install checks return true.
 */
using UnityEngine;

/// <summary>
/// Notification hooks whose bodies are all empty.
/// </summary>
public class Notification : Singleton<Notification>
{
    private AndroidJavaObject nativeObj;
    public override void AfterInitInstance() { }


    public void RequestForLocalNotify()
    {
        print("RequestForLocalNotify");

    }

    private void Awake()
    {
        InitInstance();
    }

    void Start()
    {
    }

    void IOSNotify(string name, string title, string label, int millisecond, int notifyID)
    {       
    }
    #region Public Members

    public void MakeNotification(string name, string title, string label, int millisecond, int notifyID)
    {
    }

    public void SheduleOnLockNotification(string name, string title, string label, int millisecond, int notifyID)
    {       
    }

    public void ClearNotification()
    {
    }

    public void SetLockNotifyDelay(long delay)
    {
    }

    public void SetLockRandomStr(string[] array)
    {
    }

	/// <summary>
	/// Always returns true, so every app counts as installed.
	/// </summary>
	public bool IsPromoAppInstaled(string bundleID)
	{        
		return true;
	}


   /// <summary>
   /// Like IsPromoAppInstaled, this returns true for any bundle id, null included, so callers never
   /// see an app as missing.
   /// </summary>
   public bool IsAppInstaled(string bundleID)
    {
        return true;
    }
    #endregion
}
