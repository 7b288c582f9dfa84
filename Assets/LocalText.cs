/*
 * A UI Text that treats its own text as a localization key and swaps its font for the localized
 * one, both in Awake and on every text assignment.
 */
using UnityEngine;
using UnityEngine.UI;

// задел на будущее - не использовать  

public class LocalText : Text
{
    // private
    private bool isLocalCheck = false;

    void Awake()
    {
        CheckForLocals();
    }

    void CheckForLocals()
    {
        if (isLocalCheck == false)
        {
            // The flag is set before reading this.text, whose getter calls back here; the second
            // call then returns at once instead of recursing.
            isLocalCheck = true;
            if (Singleton<LocalizationController>.Instance != null)
            {
                string str = Singleton<LocalizationController>.Instance.GetStr(this.text);
                font = Singleton<LocalizationController>.Instance.GetLocalFont(font);
                base.text = str;
            }
        }
    }

    public override string text
    {
        get
        {
            CheckForLocals();
            return base.text;
        }
        set
        {
            base.text = value;
            // Clearing the flag makes the new value be looked up again as a key.
            isLocalCheck = false;
            CheckForLocals();
        }
    }
}
