/*
 * Swaps the attached Text to the English string when the system language is anything other than
 * Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizer : MonoBehaviour
{
    [Multiline]
    public string englishText;
    public int englishFontSize;
    [Multiline]
    public string chineseText;
    public int chineseFontSize;

    private void Start()
    {
        Text uiText = GetComponent<Text>();

        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            uiText.text = englishText;

            // A size of zero keeps the Text's existing font size.
            if (englishFontSize != 0)
            {
                uiText.fontSize = englishFontSize;
            }
        }
    }
}
