/*
 * Localizes a Text or TextMesh on the same object, preferring Text when both exist. Awake finds
 * the component and runs CheckForLocals, which replaces the text with its translation from
 * LocalizationController and swaps the font. The isLocalCheck flag is never cleared, so the lookup
 * happens once and later text changes stay as set. When neither component is present, an error is
 * logged and nothing is localized.
 */
using UnityEngine;
using UnityEngine.UI;

// это уже рабочий компонент для локализации

[DisallowMultipleComponent]
public class LocalTextWrap : MonoBehaviour
{
    // private
    private bool isLocalCheck = false;

    private Text textComponent;
    private TextMesh textMeshComponent;

    #region MonoBehaviour

    void Awake()
    {
        textComponent = GetComponent<UnityEngine.UI.Text>();
        if (textComponent == null)
        {
            textMeshComponent = GetComponent<TextMesh>();
            if (textMeshComponent == null)
            {
                Debug.LogError("LocalTextWrap: Can't find Text or TextMesh Component");
            }
        }

        CheckForLocals();
    }

    #endregion


    #region Private Methods

    void CheckForLocals()
    {
        if (isLocalCheck == false)
        {
            // Set even when the controller instance is null, so in that case the text is never
            // translated.
            isLocalCheck = true;
            if (Singleton<LocalizationController>.Instance != null)
            {
                if (textComponent != null)
                {
                    string str = Singleton<LocalizationController>.Instance.GetStr(textComponent.text);
                    textComponent.font = Singleton<LocalizationController>.Instance.GetLocalFont(textComponent.font);
                    textComponent.text = str;
                }
                else if (textMeshComponent != null)
                {
                    // The current text is the key; a missing key leaves the text unchanged.
                    string str = Singleton<LocalizationController>.Instance.GetStr(textMeshComponent.text);
                    textMeshComponent.font = Singleton<LocalizationController>.Instance.GetLocalFont(textMeshComponent.font);
                    textMeshComponent.text = str;
                    // Font main texture specificity
                    textMeshComponent.renderer.material.mainTexture = textMeshComponent.font.material.mainTexture;
                }

            }
        }
    }
    #endregion
}
