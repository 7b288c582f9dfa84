/*
 * Closes a popup on Escape or after timeToShowWindow seconds, 3 by default. It broadcasts
 * "ClosePopUp" to the object named PopupControl, then deactivates itself; OnEnable restarts the
 * timer.
 */
using UnityEngine;

public class PopUpBackBtnClose : MonoBehaviour
{
    private float currentTime = 0;
    public float timeToShowWindow = 3f;
    private void OnEnable()
    {
        print("+++ popup oneaable");
        currentTime = 0;
    }

    private void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= timeToShowWindow)
        {            
            // Clearing the timer here plus in OnEnable means a reopened popup always waits the
            // full time.
            currentTime = 0;
			GameObject.Find("PopupControl").BroadcastMessage("ClosePopUp");
            gameObject.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            currentTime = 0;
            GameObject.Find("PopupControl").BroadcastMessage("ClosePopUp");
            gameObject.SetActive(false);
        }
    }
}
