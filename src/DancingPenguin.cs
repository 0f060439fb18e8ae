/*
 * Animates one player's penguin in the dance game. Each frame it turns that player's button axes
 * into press/release states. When exactly one button goes down in a frame, it reports the press to
 * the GameDDR instance, spawns a short-lived score sprite and starts that button's dance pose. The
 * pose then steps on timers from frame 1 to frame 2 and back to frame 0. It relies on the GameDDR
 * arrays _Buttons, _ButtonNames and _scoreSprites, and on each dance array holding at least three
 * sprites.
 */
using UnityEngine;

public class DancingPenguin : MonoBehaviour {

    private enum ButtonStates
    {
        Released,
        OnPress,
        Pressed,
        OnRelease
    };

    public GameDDR _gameMaster;
    public int _player;
    public Sprite[] _Dance1;
    public Sprite[] _Dance2;
    public Sprite[] _Dance3;


    private ButtonStates[] _buttonStates;
    private SpriteRenderer _sprite;
    private Sprite[][] _AllDances;
    private float _danceDelay;


	void Start ()
    {
        // One state per button; Update indexes this array and _AllDances by position in
        // _ButtonNames.
        _buttonStates = new ButtonStates[_gameMaster._Buttons.Length];
        _sprite = GetComponent<SpriteRenderer>();
        _AllDances = new Sprite[3][];
        _AllDances[0] = _Dance1;
        _AllDances[1] = _Dance2;
        _AllDances[2] = _Dance3;

        _sprite.sprite = _AllDances[0][0];
	}

    // Update is called once per frame
    void Update ()
    {
        bool buttonHit;
        int pressCount = 0;
        int tempScore = 0;
        for (int i = 0; i < _gameMaster._ButtonNames.Length; i++)
        {
            // The axis name is the button name plus the player number, e.g. a name of "Cross" and
            // player 2 read axis "Cross2".
            buttonHit = (Input.GetAxis(_gameMaster._ButtonNames[i] + _player) != 0);
            switch (_buttonStates[i])
            {
                case ButtonStates.Released:
                    if (buttonHit)
                    {
                        _buttonStates[i] = ButtonStates.OnPress;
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

        for (int i = 0; i < _gameMaster._ButtonNames.Length; i++)
        {
            // pressCount counts every button down this frame, so a new press only scores when no
            // other button is down at the same time.
            if (pressCount == 1 && _buttonStates[i] == ButtonStates.OnPress)
            {
                tempScore = _gameMaster.OnButtonPressed(i, _player);
                // A negative result means a miss, shown with the last score sprite.
                if (tempScore < 0)
                {
                    DisplayScore(_gameMaster._scoreSprites.Length - 1);
                }
                else
                {
                    DisplayScore(tempScore);
                }

                _sprite.sprite = _AllDances[i][1];
                _danceDelay = 0.5f;
            }
            else if (_danceDelay <= 0f)
            {
                if (_sprite.sprite.Equals(_AllDances[i][1]))
                {
                    _sprite.sprite = _AllDances[i][2];
                    _danceDelay = 1;
                }
                else if (_sprite.sprite.Equals(_AllDances[i][2]))
                {
                    _sprite.sprite = _AllDances[i][0];
                }
            }
        }

        if (_danceDelay > 0)
        {
            _danceDelay -= Time.deltaTime;
        }
    }

    void DisplayScore(int index)
    {
        SpriteRenderer score;

        Vector3 pos = transform.position;
        pos.y += 1;

        score = Instantiate(_gameMaster._scoreSprites[index], pos, Quaternion.identity);
        // The sort order is the elapsed game seconds, truncated, so later scores draw over earlier
        // ones; each lives 0.15 s.
        score.sortingOrder = (int)_gameMaster.GetTime();
        Destroy(score.gameObject, 0.15f);

    }
}
