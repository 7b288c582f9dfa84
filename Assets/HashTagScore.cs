using UnityEngine;

/// <summary>
/// Hides itself on the first frame it is active.
/// </summary>
public class HashTagScore : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        gameObject.SetActive(false);
    }
}
