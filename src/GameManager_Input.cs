/*
 * Reads the joystick option once in Awake into static flags, creates a JoystickMove in Start, then
 * feeds it touch input every frame and movement every physics step. The static flags are shared:
 * JoystickMove rewrites _isLeft when a floating joystick is placed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager_Input : MonoBehaviour
{
    // bool
    public static bool _isMovable;
    public static bool _isLeft;

    // method
    private JoystickMove _Joystick;

    // awake
    private void Awake()
    {
        // Option values are 0 for a fixed left joystick, 1 for fixed right, and 2 for floating
        // with the last saved side (left by default); any other value leaves the statics as they
        // were.
        if (OptionManager.Joystick == 0)
        {
            _isMovable = false;
            _isLeft = true;
        }
        else if (OptionManager.Joystick == 1)
        {
            _isMovable = false;
            _isLeft = false;
        }
        else if (OptionManager.Joystick == 2)
        {
            _isMovable = true;
            _isLeft = ObscuredPrefs.GetBool("JoystickPosition", true);
        }
    }

    // start
    private void Start()
    {
        _Joystick = new JoystickMove(_isMovable);
    }

    // update
    private void Update()
    {
        _Joystick.TouchInput(_isMovable);
    }

    // physics update
    private void FixedUpdate()
    {
        // Movement is skipped once the player object is gone or destroyed.
        if (GameManager.Instance._Player)
        {
            _Joystick.TouchMove(_isMovable);
        }
    }
}
