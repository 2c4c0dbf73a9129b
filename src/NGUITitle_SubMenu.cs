/*
 * Places the submenu according to the Facebook login state: at x -536, with y 25 when logged in
 * and y 170 when not. Start sets both the current position and the tween's start point. Update
 * then checks the login every frame and, on a change, moves only the tween's from value, so the
 * menu's position changes only when the tween plays.
 */
using Facebook.Unity;
using UnityEngine;

public class NGUITitle_SubMenu : MonoBehaviour
{
    private bool _isFBLoggedIn;
    private TweenPosition _TweenPos;

    private void Awake()
    {
        _TweenPos = GetComponent<TweenPosition>();
    }

    private void Start()
    {
        // Caching the login state lets Update act only when the state changes, rather than writing
        // to the tween every frame.
        _isFBLoggedIn = FB.IsLoggedIn;

        if (_isFBLoggedIn)
        {
            transform.localPosition = new Vector2(-536f, 25);
            _TweenPos.from = new Vector2(-536f, 25);
        }
        else
        {
            transform.localPosition = new Vector2(-536f, 170);
            _TweenPos.from = new Vector2(-536f, 170);
        }
    }

    private void Update()
    {
        if (_isFBLoggedIn)
        {
            if (!FB.IsLoggedIn)
            {
                _isFBLoggedIn = false;
                // Only the tween's start point changes here; transform.localPosition is left as it
                // was.
                _TweenPos.from = new Vector2(-536f, 170);
            }
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                _isFBLoggedIn = true;
                _TweenPos.from = new Vector2(-536f, 25);
            }
        }
    }
}
