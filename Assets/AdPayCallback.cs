/*
 * Receives payment results as strings, keeps one instance that survives scene loads reachable
 * through Instance, and hands the parsed pay id to a callback registered beforehand with
 * SetCallback, which fires at most once.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    private System.Action<int> callback_Int;
    private static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }
    //result:1,payId,payNumber
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] numberStr = result.Split(',');
            // Only a leading "1" counts as success; for "1,6,x" the callback gets 6 and is then
            // cleared, so a repeated result does not fire it again.
            if (numberStr[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + numberStr[1]);
                Debug.Log("+++AdPayCallback payStr : " + numberStr[2]);
                if (callback_Int != null)
                {
                    callback_Int(int.Parse(numberStr[1]));
                    callback_Int = null;
                }
            }
        }
    }

    public void SetCallback(System.Action<int> action)
    {
        callback_Int = action;
    }

    public void CheckADFree(int payID)
    {
        // Pay ids 6 and 7 store NoAds = 1 in PlayerPrefs; any other id leaves the stored value
        // unchanged.
        if (payID == 6 || payID == 7)
        {
            PlayerPrefs.SetInt("NoAds", 1);
        }
    }
}
