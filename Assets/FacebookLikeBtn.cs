/*
 * Shows a Facebook like button only while the current challenge difficulty is 3 or more, and
 * removes it for good once SPlayerPrefs "FaceBookLiked" is 1. Awake chooses the first state, and
 * Check repeats the same test every second.
 */
using UnityEngine;
using UnityEngine.UI;



public class FacebookLikeBtn : MonoBehaviour
{
    Animation myAnimation;

    private bool isShow = true;

    void Awake()
    {
        myAnimation = GetComponent<Animation>();

        // With no active challenge, difficulty counts as 0, so the button starts hidden.
        int difficulty = Singleton<ChallengeController>.Instance.challenge == null ? 0 : Singleton<ChallengeController>.Instance.challenge.difficulty;

        if (SPlayerPrefs.GetInt("FaceBookLiked", 0) == 1)
        {

            gameObject.SetActive(false);


        }
        else if (difficulty < 3)
        {

            // Only the Image and Button are disabled and the object stays active, so the repeating
            // Check can still show it later.
            isShow = false;
            gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
            gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;


        }
        else
        {

            Invoke("ShowWithDelay", 1f);

        }

        InvokeRepeating("Check", 1f, 1f);
    }

    void ShowWithDelay()
    {

        myAnimation.Play(PlayMode.StopAll);

    }

    void Check()
    {



        int difficulty = Singleton<ChallengeController>.Instance.challenge == null ? 0 : Singleton<ChallengeController>.Instance.challenge.difficulty;

        if (SPlayerPrefs.GetInt("FaceBookLiked", 0) == 1)
        {
            gameObject.SetActive(false);

        }
        else if (difficulty >= 3 && isShow == false)
        {
            isShow = true;

            gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
            gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
            myAnimation.enabled = true;
            myAnimation.Play(PlayMode.StopAll);
        }
    }
}
