/*
 * Moves a cloud sprite in parallax against the main camera and tints it to suit the active scene.
 * Start records the camera's position, picks a random speed from the cloud's depth, and sets a
 * starting colour. In the classic play scene it then waits for the score to pass four thresholds
 * in turn and fades to the next palette colour at each. FixedUpdate shifts the cloud against the
 * camera's movement since the last step, scaled by that speed. Depths below 3 use the heavy
 * colours with alpha 0.25; the others use the light colours with alpha 0.75.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Cloud_Control : MonoBehaviour
{
    /// <summary>
    /// Depth layer from 0 to 4; it selects the speed range in SetSpeed and whether the heavy or
    /// light colour and alpha apply.
    /// </summary>
    public int _depth;

    float _speed;
    /// <summary>
    /// _PrevPos is the camera position at the last movement step; _NextPos is reused as the
    /// per-step offset, not as a position.
    /// </summary>
    Vector2 _PrevPos, _NextPos;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        SpriteRenderer _Sprite = GetComponent<SpriteRenderer>();

        // Seeding with the camera's current position stops the first FixedUpdate from treating the
        // camera's whole offset from the origin as movement.
        _PrevPos = Camera.main.transform.position;

        _speed = SetSpeed(_depth);

        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay) // Classic
        {
            // The two palettes run in parallel: entry 0 is the starting colour, and entries 1 to 4
            // are applied as each score threshold is passed.
            string[] _heavyHexArray = new string[] { "#EC5300",
            "#DB6B7A",
            "#26646E",
            "#60363C",
            "#032A1C"};

            string[] _lightHexArray = new string[] { "#F7B52C",
            "#EA94A2",
            "#7CB8C3",
            "#DC5B6D",
            "#1AAD7A"};

            if (_depth < 3)
            {
                _Sprite.color = HexToColor(_heavyHexArray[0]);
            }
            else
            {
                _Sprite.color = HexToColor(_lightHexArray[0]);
            }

            // Step i waits until the score, truncated to int, exceeds _scoreProgressArray[i - 1],
            // so the thresholds are used in order; for example, index 1 checks entry 0 and index 4
            // checks entry 3.
            for (int index = 1; index < 5; index++)
            {
                yield return new WaitUntil(() => (int)(ClassicManager.Instance._score) > ClassicManager._scoreProgressArray[index - 1]);

                if (_depth < 3)
                {
                    // ColorChanger runs as its own coroutine, so this loop can go straight on to
                    // wait for the next threshold while the fade plays.
                    StartCoroutine(ColorChanger(_Sprite, _heavyHexArray[index]));
                }
                else
                {
                    StartCoroutine(ColorChanger(_Sprite, _lightHexArray[index]));
                }


            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay) // Challenge_Mission
        {
            // Outside the classic scene the colour is set once per depth and never changes with
            // score.
            if (_depth < 3)
            {
                _Sprite.color = HexToColor("#E4CFD6");
            }
            else
            {
                _Sprite.color = HexToColor("#E1D8DB");
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay) // Challenge_Tutorial
        {
            if (_depth < 3)
            {
                _Sprite.color = HexToColor("#EC5300");
            }
            else
            {
                _Sprite.color = HexToColor("#F7B52C");
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay) // Challenge_Infinity
        {
            if (_depth < 3)
            {
                _Sprite.color = HexToColor("#E65353");
            }
            else
            {
                _Sprite.color = HexToColor("#E66565");
            }
        }
    }

    void FixedUpdate()
    {
        // Does nothing while the camera stays still.
        if ((Vector2)Camera.main.transform.position != _PrevPos)
        {
            _NextPos = Camera.main.transform.position;
            // The offset is the camera's displacement reversed and scaled by _speed, with vertical
            // movement at half rate; for example, a camera move of +2 in x and +2 in y with _speed
            // 0.1 gives -0.2 in x and -0.1 in y.
            _NextPos.x = (_PrevPos.x - _NextPos.x) * _speed;
            _NextPos.y = (_PrevPos.y - _NextPos.y) * _speed * 0.5f;

            // Assigning through Vector2 sets the cloud's z to 0 on every move.
            this.transform.position = (Vector2)this.transform.position + _NextPos;

            _PrevPos = Camera.main.transform.position;
        }
    }

    float SetSpeed(int depth)
    {
        // Higher depths get faster ranges, each 0.1 wide and starting 0.025 higher per level; any
        // other depth logs a message and returns 0, so the cloud stays still.
        switch (depth)
        {
            case 4: return Random.Range(0.1f, 0.2f);
            case 3: return Random.Range(0.075f, 0.175f);
            case 2: return Random.Range(0.05f, 0.15f);
            case 1: return Random.Range(0.025f, 0.125f);
            case 0: return Random.Range(0f, 0.1f);
            default: Debug.Log("Wrong Index: " + depth); return 0;
        }
    }

    /// <summary>
    /// Lerps from the current colour to hex over about two seconds, because _time gains half of
    /// deltaTime per step; the target alpha is forced by depth in the same way as HexToColor.
    /// </summary>
    IEnumerator ColorChanger(SpriteRenderer target, string hex)
    {
        float _time = 0f;

        Color _PrevColor = target.color;
        Color _NextColor;

        ColorUtility.TryParseHtmlString(hex, out _NextColor);

        if (_depth < 3)
        {
            _NextColor.a = 0.25f;
        }
        else
        {
            _NextColor.a = 0.75f;
        }



        while (_time < 1f)
        {
            target.color = Color.Lerp(_PrevColor, _NextColor, _time);
            _time += 0.5f * Time.deltaTime;

            yield return Coroutine.WaitPause;
        }
    }

    /// <summary>
    /// Parses an HTML colour string, then overrides its alpha by depth so the starting colours
    /// match ColorChanger's targets.
    /// </summary>
    Color HexToColor(string hex)
    {
        Color _ret;
        ColorUtility.TryParseHtmlString(hex, out _ret);

        if (_depth < 3)
        {
            _ret.a = 0.25f;
        }
        else
        {
            _ret.a = 0.75f;
        }

        return _ret;
    }
}
