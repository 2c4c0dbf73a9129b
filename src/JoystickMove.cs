/*
 * Turns mouse or touch input into player movement through an NGUI joystick widget placed on
 * game_Panel. isMovable chooses between two modes. In fixed mode one joystick is created at
 * construction and becomes active only when a press lands on the widget itself. In floating mode a
 * new joystick is created wherever a press begins, the old one fades out, and the screen half is
 * written to GameManager_Input._isLeft and a saved preference. The input methods decide which
 * finger owns the joystick (_fingerID) and whether it is active; the move methods set the player's
 * _isMoving, place the knob and call Move. Callers must pass the same isMovable the constructor
 * received, because the fixed-mode branches use _Joystick without a null check.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class JoystickMove
{
    // vector2
    private Vector2 _InputPos;

    // object
    private NGUIGame_Joystick _Joystick;
    private GameObject _JoystickObject;
    /// <summary>
    /// The prefab is loaded when each JoystickMove is constructed, before the constructor body
    /// runs.
    /// </summary>
    private GameObject _JoystickPrefab = Resources.Load<GameObject>("Prefabs/NGUI/widget_Joystick");

    // int
    private int _fingerID = -1;

    // constructor
    public JoystickMove(bool isMovable)
    {
        // Fixed mode needs its joystick right away; floating mode creates one on the first
        // qualifying press.
        if (!isMovable)
        {
            CreateJoystick();
        }
    }

    // =========================================================================================================================
    // mouse input
    public void MouseInput(bool isMovable)
    {
        if (isMovable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (GameManager.Instance._isInteractionOn && GameManager.Instance._Player)
                {
                    // Layer 5 is Unity's built-in UI layer, so a press starts a joystick unless it
                    // lands on a UI widget other than the UI Root itself.
                    if (UICamera.selectedObject.layer != 5 || UICamera.selectedObject.name == "UI Root")
                    {
                        CreateJoystick(Input.mousePosition);
                    }
                }
            }
            // The joystick fades out but _Joystick keeps its reference, so MouseMove still calls
            // Move on it until a new one replaces it.
            if (Input.GetMouseButtonUp(0) || !GameManager.Instance._isInteractionOn || !GameManager.Instance._Player)
            {
                if (_Joystick)
                {
                    _Joystick.StartCoroutine(_Joystick.Disappear(1.0f));
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (GameManager.Instance._isInteractionOn && GameManager.Instance._Player)
                {
                    // Fixed mode activates only when the press lands on the joystick widget, so
                    // presses elsewhere on screen do nothing.
                    if (UICamera.selectedObject.name == "widget_Joystick")
                    {
                        _Joystick._isActive = true;
                    }
                }
            }
            if (Input.GetMouseButtonUp(0) || !GameManager.Instance._isInteractionOn || !GameManager.Instance._Player)
            {
                _Joystick._isActive = false;
            }
        }
    }

    // mouse move
    public void MouseMove(bool isMovable)
    {
        if (isMovable)
        {
            if (_Joystick)
            {
                if (Input.GetMouseButton(0))
                {
                    // The knob follows the mouse only while the button is held; on release the
                    // player stops but Move still runs.
                    GameManager.Instance._Player._isMoving = true;
                    _Joystick.SetJoystickPos(Input.mousePosition);
                }
                else
                {
                    GameManager.Instance._Player._isMoving = false;
                }

                _Joystick.Move(GameManager.Instance._Player);
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                GameManager.Instance._Player._isMoving = true;
                _InputPos = Input.mousePosition;
            }
            else
            {
                GameManager.Instance._Player._isMoving = false;
            }

            // An inactive fixed joystick springs back at the balance recoil speed instead of
            // following the pointer.
            if (_Joystick._isActive)
            {
                _Joystick.SetJoystickPos(_InputPos);
            }
            else
            {
                _Joystick.RecoilJoystickPos(Lib.Bal._joystickRecoilSpeed);
            }

            _Joystick.Move(GameManager.Instance._Player);
        }
    }

    // touch input
    public void TouchInput(bool isMovable)
    {
        if (isMovable)
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Only a Began touch can claim the joystick, and only while no finger owns it;
                    // further touches are ignored until the owner lifts.
                    if (_fingerID == -1)
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            if (GameManager.Instance._isInteractionOn && GameManager.Instance._Player)
                            {
                                if (UICamera.selectedObject.layer != 5 || UICamera.selectedObject.name == "UI Root")
                                {
                                    _fingerID = Input.GetTouch(i).fingerId;

                                    CreateJoystick(Input.GetTouch(i).position);
                                }
                            }
                        }
                    }
                    if (Input.GetTouch(i).fingerId == _fingerID)
                    {
                        // Ownership is released when the owning finger ends its touch or when
                        // interaction stops or the player disappears, and the joystick then fades
                        // over 1 s.
                        if (Input.GetTouch(i).phase == TouchPhase.Ended || !GameManager.Instance._isInteractionOn || !GameManager.Instance._Player)
                        {
                            _fingerID = -1;

                            _Joystick.StartCoroutine(_Joystick.Disappear(1.0f));
                        }
                    }
                }
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (GameManager.Instance._isInteractionOn && GameManager.Instance._Player)
                        {
                            // In fixed mode a touch claims ownership only if it begins on the
                            // joystick widget.
                            if (UICamera.selectedObject.name == "widget_Joystick")
                            {
                                _fingerID = Input.GetTouch(i).fingerId;
                                _Joystick._isActive = true;
                            }
                        }
                    }
                    if (Input.GetTouch(i).fingerId == _fingerID)
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Ended || !GameManager.Instance._isInteractionOn || !GameManager.Instance._Player)
                        {
                            _fingerID = -1;
                            _Joystick._isActive = false;
                        }
                    }
                }
            }
        }
    }

    // touch move
    public void TouchMove(bool isMovable)
    {
        if (isMovable)
        {
            if (_Joystick)
            {
                if (Input.touchCount > 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        // Only the owning finger moves the knob; with no touches at all the player
                        // stops moving.
                        if (Input.GetTouch(i).fingerId == _fingerID)
                        {
                            GameManager.Instance._Player._isMoving = true;
                            _Joystick.SetJoystickPos(Input.GetTouch(i).position);
                        }
                    }
                }
                else
                {
                    GameManager.Instance._Player._isMoving = false;
                }

                _Joystick.Move(GameManager.Instance._Player);
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).fingerId == _fingerID)
                    {
                        GameManager.Instance._Player._isMoving = true;
                        // The position is stored rather than applied, so the active check below
                        // decides whether the knob follows it or recoils.
                        _InputPos = Input.GetTouch(i).position;
                    }
                }
            }
            else
            {
                GameManager.Instance._Player._isMoving = false;
            }

            if (_Joystick._isActive)
            {
                _Joystick.SetJoystickPos(_InputPos);
            }
            else
            {
                _Joystick.RecoilJoystickPos(Lib.Bal._joystickRecoilSpeed);
            }

            _Joystick.Move(GameManager.Instance._Player);
        }
    }

    // private method
    private void CreateJoystick()
    {
        _JoystickObject = NGUITools.AddChild(GameObject.Find("game_Panel"), _JoystickPrefab);
        _Joystick = _JoystickObject.GetComponent<NGUIGame_Joystick>();
    }

    private void CreateJoystick(Vector2 Pos)
    {
        // Converting to viewport coordinates makes the side test independent of resolution.
        // Example: a touch at x = 300 on a 1080-wide screen gives 0.28, so the left side is saved.
        if (NGUITools.FindCameraForLayer(5).ScreenToViewportPoint(Pos).x < 0.5f)
        {
            GameManager_Input._isLeft = true;
            ObscuredPrefs.SetBool("JoystickPosition", true);
        }
        else
        {
            GameManager_Input._isLeft = false;
            ObscuredPrefs.SetBool("JoystickPosition", false);
        }

        // The previous joystick fades over 2 s while this class drops its reference, so later
        // calls only reach the new one.
        if (_Joystick)
        {
            _Joystick.StartCoroutine(_Joystick.Disappear(2.0f));
            _Joystick = null;
        }

        _JoystickObject = NGUITools.AddChild(GameObject.Find("game_Panel"), _JoystickPrefab);
        // The widget is moved to the world point under the press, using the UI-layer camera so it
        // sits where the finger is.
        _JoystickObject.transform.position = NGUITools.FindCameraForLayer(5).ScreenToWorldPoint(Pos);
        _Joystick = _JoystickObject.GetComponent<NGUIGame_Joystick>();
    }
}
