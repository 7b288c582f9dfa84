/*
 * Shows or hides a cross-promotion button and checks its state once a second. It hides the button
 * when the PlayerPrefs int under "cp" plus bundle equals 1, or when countryTest reports the
 * country unavailable. Hiding turns off the Image and Button, stops the child particles and sets
 * the offerwall renderer's local z to -0.2825. When neither condition holds any longer, Check
 * shows the button again once, restarting particles and animation. The intro animation plays one
 * second after Awake.
 */
using UnityEngine;
using UnityEngine.UI;



public class CrossPromoBtn : MonoBehaviour
{
    Animation myAnimation;
    private Image cI;
    private Button cb;
    public CountryTest countryTest;
    private string bundle = "com.torritix.spiritrunonline";
    private ParticleSystem cPS;

    /// <summary>
    /// Starts true; only Check sets it false, so the re-show branch runs just after Check itself
    /// has hidden the button.
    /// </summary>
    private bool isShow = true;
	
	public MeshRenderer offerwallMeshRenderer;
	public BoxCollider offerwallBoxCollider;	

    void Awake()
    {
        Invoke("ShowWithDelay", 1f);
        cI = gameObject.GetComponent<Image>();
        cb = gameObject.GetComponent<Button>();
        cPS = gameObject.GetComponentInChildren<ParticleSystem>();
        myAnimation = GetComponent<Animation>();
        // Hides the button at once, without waiting for the first Check a second later; isShow
        // stays true here and the next Check clears it.
        if (PlayerPrefs.GetInt("cp" + bundle) == 1)

        {
            cI.enabled = false;
            cb.enabled = false;
            cPS.Stop();
			
			offerwallMeshRenderer.transform.localPosition = new Vector3 ( offerwallMeshRenderer.transform.localPosition.x ,offerwallMeshRenderer.transform.localPosition.y ,-0.2825f);
        }

        InvokeRepeating("Check", 1f, 1f);
    }


    void ShowWithDelay()
    {
        myAnimation.Play(PlayMode.StopAll);
    }

    void Check()
    {
        if (PlayerPrefs.GetInt("cp" + bundle, 0) == 1 || countryTest.isCountryAwailable == false)
        {
            cI.enabled = false;
            cb.enabled = false;
            cPS.Stop();
			
			offerwallMeshRenderer.transform.localPosition = new Vector3 ( offerwallMeshRenderer.transform.localPosition.x ,offerwallMeshRenderer.transform.localPosition.y ,-0.2825f);
			
            isShow = false;
        }
        else
        {
            // The isShow guard keeps the animation from restarting on every one-second tick while
            // the button stays visible.
            if (isShow == false)
            {
                isShow = true;
                cI.enabled = true;
                cb.enabled = true;
                cPS.Play();
                myAnimation.enabled = true;
                myAnimation.Play(PlayMode.StopAll);
            }
        }
    }
}
