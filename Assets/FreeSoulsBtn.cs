/*
 * Each frame, slides the button on local x to 0.0978 when the internet connection is valid and a
 * rewarded video is loaded, or to -0.116 otherwise, keeping y and z.
 */
using UnityEngine;

public class FreeSoulsBtn : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateStatusPositionX();
    }

    void UpdateStatusPositionX()
    {
        bool isConnect = Singleton<CommercialController>.Instance.isInternetConnectionValid && Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded;
        float endVal = isConnect ? 0.0978f : -0.116f;
        gameObject.transform.localPosition = new Vector3(endVal, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }
}
