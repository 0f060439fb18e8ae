/*
 * Runs the rhythm game: beats spawn at _startArea on a timer, slide left at a stage-scaled speed,
 * and are scored when a DancingPenguin reports a press through OnButtonPressed. The child
 * SpriteRenderers in _Beats act as a ring buffer: _nextToPress is the oldest live beat,
 * _numToPress is the live count, and AddButton writes at their sum. A shared _completion value
 * changes with scored hits, with wrong presses, and for each player who skips a passed beat. It
 * drives the progress bar and ends the game above 100 or when the timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDDR : GameBase {

    public GameObject _BeatBar;
    public Vector2 _BeatBarHeight = new Vector2(0.1f, 0.25f);
    public Sprite[] _Buttons;
    public string[] _ButtonNames;
    public float _gameTime = 30f;

    public float[] _scoreThresholds;
    public float[] _scorePoints;
    public SpriteRenderer[] _scoreSprites;

    public Transform _targetArea;
    public Transform _startArea;
    public float _speed = 1f;
    public float _rate = 2f;
    public int _chance = 3;
    public float[] _speedMultipliers;

    public Transform _progressBarScaler;
    public Text _UITimer;
    public Queen _queen;

    SpriteRenderer[] _Beats;
    private int _nextToPress;
    private int _numToPress;
    private float _nextButtonTimer;

    private float _gameTimer;
    private float _completion;
    private Vector3 _progressScale;

    private bool _queenDanced;
    private bool[] _playersDanced;

    void Start ()
    {
        // Every child SpriteRenderer becomes a beat slot, including one on this object itself.
        _Beats = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in _Beats)
        {
            sr.enabled = false;
        }

        // Shifts the bar by the given fraction of full screen size minus half of it; e.g. a view
        // 20 units wide with x 0.1 moves 2 - 10 = -8 units.
        _BeatBar.transform.Translate((Camera.main.orthographicSize * Camera.main.aspect * 2 * _BeatBarHeight.x) - (Camera.main.orthographicSize * Camera.main.aspect),
                (Camera.main.orthographicSize * 2 * _BeatBarHeight.y) - (Camera.main.orthographicSize), 0); 

        // Thresholds are squared once so OnButtonPressed can compare them with a squared distance;
        // this holds only if Start runs once per instance.
        for (int i = 0; i < _scoreThresholds.Length; i++)
        {
            _scoreThresholds[i] *= _scoreThresholds[i];
        }

        _nextButtonTimer = _rate;
        _gameTimer = _gameTime;
        _completion = 0;
        _progressScale = Vector3.one;
        _playersDanced = new bool[4];
    }

    void Update ()
    {
        int numMoved = 0;
        int beatIndex = 0;
        int tempNextToPress = _nextToPress;
        int numMissed = 0;
        int playerCount;
        // Stage() is 1-based, so _speedMultipliers needs an entry for each stage.
        Vector3 translateVel = new Vector3(-_speedMultipliers[_gameManager.Stage() - 1] * _speed * Time.deltaTime, 0, 0);

        _gameTimer -= Time.deltaTime;
        _UITimer.text = _gameTimer.ToString("#00.00");
        if (_gameTimer < 15f)
        {
            _UITimer.color = Color.red;
        }
        // OnEndOfGame is called on every frame this holds, reporting success only if time remains.
        if (_gameTimer <= 0 || _completion > 100f)
        {
            _gameManager.OnEndOfGame(_gameTimer > 0);
        }

        // The spawn timer drains faster at higher multipliers. Each expiry spawns a beat with
        // chance (_chance-1)/_chance, e.g. 2 in 3 for _chance 3, using one of the first Stage()
        // buttons.
        _nextButtonTimer -= _speedMultipliers[_gameManager.Stage() - 1] * Time.deltaTime;
        if (_nextButtonTimer <= 0)
        {
            _nextButtonTimer = _rate;
            if (Random.Range(0, _chance) != 0)
            {
                AddButton(Random.Range(0, _gameManager.Stage()));
            }
        }

        // Walks the live beats from oldest to newest around the ring.
        for (; numMoved < _numToPress; numMoved++)
        {
            beatIndex = (_nextToPress + numMoved) % _Beats.Length;
            _Beats[beatIndex].transform.Translate(translateVel);

            // The first beat to reach the target makes the queen dance once, using the button
            // index stored in its name; a beat more than 1 unit past the target is retired.
            if (_Beats[beatIndex].transform.position.x <= _targetArea.position.x)
            {
                if (!_queenDanced)
                {
                    _queenDanced = true;
                    _queen.Dance(int.Parse(_Beats[beatIndex].name));
                }
                else if (_Beats[beatIndex].transform.position.x < _targetArea.position.x - 1)
                {
                    _Beats[beatIndex].enabled = false;
                    tempNextToPress = (beatIndex + 1) % _Beats.Length;
                    numMissed++;
                    _queenDanced = false;

                    playerCount = 0;
                    for (int i = 0; i < _playersDanced.Length; i++)
                    {
                        if (_playersDanced[i])
                        {
                            playerCount++;
                            _playersDanced[i] = false;
                        }
                    }
                    // Each player who did not hit this beat applies the last _scorePoints entry
                    // once; e.g. one hitter and a last entry of -2 lower completion by 6, floored
                    // at 0.
                    _completion = Mathf.Max(0, _completion + (_playersDanced.Length - playerCount) * _scorePoints[_scorePoints.Length - 1]);
                }
            }
        }

        // Applied after the loop so the ring indices stay stable while walking it.
        _numToPress -= numMissed;
        _nextToPress = tempNextToPress;
        UpdateProgressBar();
    }

    public void AddButton(int button)
    {
        // The slot just after the newest live beat, wrapping around _Beats.
        int index = (_nextToPress + _numToPress) % _Beats.Length;
        _Beats[index].sprite = _Buttons[button];
        _Beats[index].transform.position = _startArea.position;
        _Beats[index].enabled = true;
        // The name stores the button index for int.Parse to read back when the queen dances.
        _Beats[index].name = button.ToString();
        _numToPress++;
    }

    public int OnButtonPressed(int button, int player)
    {
        // Only the oldest live beat can be hit, and only with its own button sprite.
        if (_Buttons[button].Equals(_Beats[_nextToPress].sprite))
        {
            float scoreSqr = (_targetArea.position - _Beats[_nextToPress].transform.position).sqrMagnitude;
            int scoreIndex = _scoreThresholds.Length;

            // Takes the first threshold that contains the distance; e.g. thresholds 0.1 and 0.5,
            // squared to 0.01 and 0.25, with distance 0.3 (0.09 squared) give index 1.
            for (int i = 0; scoreIndex == _scoreThresholds.Length && i < _scoreThresholds.Length; i++)
            {
                if (scoreSqr <= _scoreThresholds[i])
                {
                    scoreIndex = i;
                    // Points shrink with stage, e.g. 10 points at stage 2 add 5.
                    // A player scores once a beat; player is 1-based, from 1 to 4.
                    if (!_playersDanced[player - 1])
                    {
                        _completion += _scorePoints[i] / _gameManager.Stage();
                    }
                    _playersDanced[player - 1] = true;
                }
            }

            if (scoreIndex != _scoreThresholds.Length)
            {
                return scoreIndex;
            } // else failed
        }

        // A wrong button, or a press outside every threshold, applies the last _scorePoints entry,
        // floored at 0, and returns -1.
        _completion = Mathf.Max(0, _completion + _scorePoints[_scorePoints.Length - 1]);
        return -1;
    }

    public float GetTime()
    {
        // Elapsed seconds, which DancingPenguin uses as a sorting order.
        return _gameTime - _gameTimer;
    }

    public void UpdateProgressBar()
    {
        _progressScale.x = Mathf.Clamp01(_completion / 100f);
        _progressBarScaler.localScale = _progressScale;
    }

}
