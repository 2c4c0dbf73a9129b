/*
 * Sets the "new" sprite to the variant for the current language, and uses the English variant when
 * the language is Korean.
 */
using UnityEngine;

public class NGUITitle_NewWidget : MonoBehaviour
{
    private void Start()
    {
        var language = OptionManager.Language == "Korean"
            ? "English"
            : OptionManager.Language;

        transform.Find("arrow_Sprite").GetComponent<UISprite>().spriteName = "common_text_new_" + language;
    }
}
