/*
 * Each frame, sets the object's local scale to the world-space bounds size of a TextMesh, found
 * among its children when none is assigned.
 */
using UnityEngine;

public class FitScaleText : MonoBehaviour
{
    public TextMesh textMesh;
    private Vector3 originalScale;

    private Vector3 tmpScale = Vector3.zero;

    void Start()
    {
        originalScale = transform.localScale;

        if (textMesh == null)
        {
            textMesh = GetComponentInChildren<TextMesh>();
            Update();
        }
    }

    void Update()
    {
        // Resets to the stored scale before measuring, so last frame's scale does not feed into
        // the new size.
        transform.localScale = originalScale;
        Vector3 scale = textMesh.renderer.bounds.size;
        transform.localScale = scale;
    }
}
