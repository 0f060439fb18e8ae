/*
 * Drives a two-paddler boat in a 2D physics scene. Update polls each player's Cross axis into a
 * per-player press/release state machine. FixedUpdate reads those states for players 0 and 1,
 * swaps the left and right rowing sprites, and pushes the Rigidbody2D forward with a turning
 * torque on each release. Update and FixedUpdate share _buttonStates and _checkClear: _checkClear
 * marks a press or release edge since the last FixedUpdate, so an edge that Update moves past
 * before physics runs is still seen. Once the boat leaves a trigger it is frozen and reports
 * Banked, and FixedUpdate stops acting.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

    /// <summary>
    /// The states form a cycle, and OnPress and OnRelease each last a single Update before moving
    /// on to Pressed and Released.
    /// </summary>
    private enum ButtonStates
    {
        Released,
        OnPress,
        Pressed,
        OnRelease
    };

    private bool _Banked;
    private Rigidbody2D _Body;

    /// <summary>
    /// Set by Update on a press or release edge and cleared by FixedUpdate, one flag per entry of
    /// _players.
    /// </summary>
    private bool[] _checkClear;
    private ButtonStates[] _buttonStates;
    private float[] _animDelay;
    /// <summary>
    /// Input axis suffixes, one per paddler; the axis read is "Cross" plus this number. FixedUpdate
    /// indexes entries 0 and 1 directly, so it assumes at least two.
    /// </summary>
    public int[] _players;

    public SpriteRenderer _leftRow;
    /// <summary>
    /// Index 1 is shown while a stroke is held, index 2 after release, and index 0 once the release
    /// delay runs out.
    /// </summary>
    public Sprite[] _leftSprites;

    public SpriteRenderer _rightRow;
    public Sprite[] _rightSprites;

    void Start()
    {
        _Banked = false;
        _Body = GetComponent<Rigidbody2D>();

        // Sized from _players, so _players must be filled before Start; every state begins at
        // Released, the enum default.
        _buttonStates = new ButtonStates[_players.Length];
        _animDelay = new float[_players.Length];
        _checkClear = new bool[_players.Length];
    }

    void Update ()
    {
        bool buttonHit;
        int pressCount = 0;
        for (int i = 0; i < _players.Length; i++)
        {
            // Any nonzero axis value counts as held, in either direction.
            buttonHit = (Input.GetAxis("Cross" + _players[i]) != 0 );
            switch(_buttonStates[i])
            {
                case ButtonStates.Released:
                    if (buttonHit)
                    {
                        _buttonStates[i] = ButtonStates.OnPress;
                        _checkClear[i] = true;
                        pressCount++;
                    }
                    break;
                case ButtonStates.OnPress:
                    _buttonStates[i] = ButtonStates.Pressed;
                    pressCount++;
                    break;
                case ButtonStates.Pressed:
                    if (!buttonHit)
                    {
                        _buttonStates[i] = ButtonStates.OnRelease;
                        _checkClear[i] = true;
                    }
                    else
                        pressCount++;
                    break;
                case ButtonStates.OnRelease:
                    _buttonStates[i] = ButtonStates.Released;
                    break;
                default:
                    _buttonStates[i] = ButtonStates.Released;
                    break;
            }
        }
    }

    void FixedUpdate ()
    {
        if (!_Banked)
        {
            // A press edge that is current, or that already advanced to Pressed since the last
            // FixedUpdate, shows the held sprite.
            if (_buttonStates[0] == ButtonStates.OnPress ||
                    (_checkClear[0] && _buttonStates[0] == ButtonStates.Pressed))
            {
                _leftRow.sprite = _leftSprites[1];
            }
            else if ((_checkClear[0] && _buttonStates[0] == ButtonStates.OnRelease) ||
                        (_checkClear[0] && _buttonStates[0] == ButtonStates.Released))
            {
                _leftRow.sprite = _leftSprites[2];
                _animDelay[0] = 0.2f;
                Paddle(2, -2);
            }
            else if (_animDelay[0] > 0)
            {
                _animDelay[0] -= Time.deltaTime;
                if (_animDelay[0] <= 0)
                {
                    _leftRow.sprite = _leftSprites[0];
                }
            }

            _checkClear[0] = false;

            if (_buttonStates[1] == ButtonStates.OnPress ||
                (_checkClear[1] && _buttonStates[1] == ButtonStates.Pressed))
            {
                _rightRow.sprite = _rightSprites[1];
            }
            else if ((_checkClear[1] && _buttonStates[1] == ButtonStates.OnRelease) ||
                                    (_checkClear[1] && _buttonStates[1] == ButtonStates.Released))
            {
                _rightRow.sprite = _rightSprites[2];
                _animDelay[1] = 0.2f;
                Paddle(2, 2);
            }
            else if (_animDelay[1] > 0 && _rightRow.sprite == _rightSprites[2])
            {
                _animDelay[1] -= Time.deltaTime;
                if (_animDelay[1] <= 0)
                {
                    _rightRow.sprite = _rightSprites[0];
                }
            }

            _checkClear[1] = false;
        }
    }

    public bool Banked()
    {
        return _Banked;
    }

    private void Paddle(float fwd, float trq)
    {
        // Force is along transform.right, so the push follows the boat's current heading.
        _Body.AddForce(fwd * transform.right);
        _Body.AddTorque(trq);
    }

    /// <summary>
    /// Leaving any trigger banks the boat once: the body is frozen and made kinematic, and the
    /// _Banked check makes FixedUpdate skip all paddling from then on.
    /// </summary>
    void OnTriggerExit2D (Collider2D other)
    {
        if (!_Banked)
        {
            _Body.constraints = RigidbodyConstraints2D.FreezeAll;
            _Body.isKinematic = true;
            _Banked = true;
        }
    }
}
