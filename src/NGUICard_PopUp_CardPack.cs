/*
 * Runs a card pack confirmation popup. Start fades it in, and a Yes or No button fades it out and
 * then destroys it; Yes first tells CardManager that the pick is confirmed. _isActive is set true
 * at the start of the fade-in and false at the start of the fade-out, so Button ignores every
 * press after the first.
 */
using UnityEngine;
using System.Collections;

public class NGUICard_PopUp_CardPack : MonoBehaviour
{
    private UIWidget _Widget;

    /// <summary>
    /// True from the start of the fade-in until the fade-out begins; Button reads it as a gate.
    /// </summary>
    private bool _isActive;


    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
    }

    private void Start()
    {
        _Widget.alpha = 0f;
        StartCoroutine(FadeEffect(true));
    }

    // For Tutorial Popup
    public void YesButtonForTutorial()
    {
        CardManager.Instance.PickConfirmedForTutorial();
        StartCoroutine(FadeEffect(false));
    }


    // \ Called From : .NGUI.PopUp.CardPack.Button
    public void Button(int buttonIndex)
    {
        if (_isActive)
        {
            // Indices other than 1 and 0 do nothing.
            switch (buttonIndex)
            {
                case 1:         // Yes
                    CardManager.Instance.PickConfirmed();       
                    StartCoroutine(FadeEffect(false));
                    break;

                case 0:         // No
                    StartCoroutine(FadeEffect(false));                     
                    break;
            }
        }
    }



    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;

            // The _isActive check stops the fade-in as soon as a fade-out has begun, so the two
            // loops never push the alpha in opposite directions at once.
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return 0;
            }
        }

        else
        {
            _isActive = false;

            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return 0;
            }

            // The popup is destroyed only after its alpha reaches 0, or earlier if a new fade-in
            // sets _isActive again.
            Destroy(gameObject);
        }
    }
}
