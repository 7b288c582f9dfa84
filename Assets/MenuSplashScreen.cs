using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen splash whose shader "_Blend" value fades from 16 to 0 after Activate is called.
/// The image is scaled to cover the screen in Awake and again every frame during the fade. When the
/// fade finishes, the splash deactivates itself. On odd session counts, with IntroSuperDone and
/// GC_connected both 1, it then broadcasts "ConnectToPlaySertivce" to inAppControll.
/// </summary>
public class MenuSplashScreen : MonoBehaviour
{
	private float anim;
	private Material material;
	private Image image;
    private bool isActivate;
    [SerializeField]
    private Sprite iphoneSplash;
    private void Awake()
    {
        print("+++ splash awake");
        
        image = GetComponent<Image>();
        material = image.material;
        anim = 0;
        material.SetFloat("_Blend", 16 * (1 - anim));
		updateScale();
    }

	protected virtual void updateScale()
	{
		float imageScaleX = Screen.width / image.rectTransform.sizeDelta.x;
		float imageScaleY = Screen.height / image.rectTransform.sizeDelta.y;
		
		// Uses the larger ratio so the image covers the screen and crops the other axis; for
		// 1920x1080 and a 1024x768 image, 1.875 beats 1.40625.
		float newScale = imageScaleX > imageScaleY ? imageScaleX : imageScaleY;
		
		image.rectTransform.localScale = new Vector3(newScale, newScale, 1);
	}
	
    public void Activate()
    {
        isActivate = true;
        anim = 0;
        material.SetFloat("_Blend", 16 * (1 - anim));
    }

	public GameObject inAppControll;
    // Update is called once per frame
    void Update()
    {
        if (isActivate == false) return;

		updateScale();

        if (anim < 1f)
        {
            // At 0.7 per second, anim reaches 1 in about 1.43 seconds.
            anim += Time.deltaTime * 0.7f;
            material.SetFloat("_Blend", 16 * (1 - anim));
        }
        else
        {
            isActivate = false;
            // Resets _Blend to 16, since the material may be reused on the next Activate or Awake.
            material.SetFloat("_Blend", 16);

            gameObject.SetActive(false);
            int count = PlayerPrefs.GetInt("SessionCount", 1);
            if (count % 2 != 0 && PlayerPrefs.GetInt("IntroSuperDone") == 1 && PlayerPrefs.GetInt("GC_connected", 0) == 1)
            {
				inAppControll.BroadcastMessage("ConnectToPlaySertivce");
			}
        }
    }
}
