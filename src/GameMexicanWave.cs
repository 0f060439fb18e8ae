/*
 * Runs the wave minigame. Start places Stage()*4 randomly chosen penguins in evenly spaced slots
 * and gives each a player number and button, so each player gets each active button once when
 * enough penguins exist; the rest are hidden. Update follows the wave along _UsedPenguins: when
 * the current penguin jumps and the next is not yet jumping, cannons fire there and the wave
 * advances. If too long passes between steps, the wave restarts from the first penguin. Reaching
 * the last plays the success effects and ends the game after 2 s, while the countdown running out
 * ends it as a failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMexicanWave : GameBase {

    public GameObject _PenguinGroup;
    public string[] _Buttons;
    public ParticleSystem[] _partyCannons;
    public ParticleSystem[] _successParty;

    public float _waveThreshold = 0.5f;
    public float _timeLimit = 30f;
    public Text _UITimer;
    public GameObject[] _ButtonIcons;

    MexicanPenguin[] _Penguins;
    int[] _UsedPenguins;
    int _totalPenguins;

    float _gameTimer;
    float _waveTimer;
    int _currentPeng;
    float _completeTimer;

	void Start () {
        int rand = 0;
        bool unique = false;
        Vector3 pos = Vector3.zero;

        _Penguins = _PenguinGroup.GetComponentsInChildren<MexicanPenguin>();
        // Four penguins per stage, one per player for each active button, clamped to the penguins
        // available.
        _totalPenguins = _gameManager.Stage() * 4;

        if (_totalPenguins > _Penguins.Length)
        {
            Debug.LogError("Not enough penguins... Want " + _totalPenguins + " but only " + _Penguins.Length);
            _totalPenguins = _Penguins.Length;
        }
        _UsedPenguins = new int[_totalPenguins];
        // The width is split into _totalPenguins+1 gaps, leaving a margin on each side; e.g. a
        // 20-unit view and 4 penguins give 4-unit spacing starting at x = -6.
        float width = Camera.main.aspect * Camera.main.orthographicSize * 2 / (_totalPenguins + 1);

        int[] players = new int[_totalPenguins];

        bool[] used = new bool[_totalPenguins];
        int c = 0;
        // Rejection sampling builds a random permutation of 0 to _totalPenguins-1.
        while (c < _totalPenguins)
        {
            do
            {
                rand = Random.Range(0, _totalPenguins);
            } while (used[rand]);
            used[rand] = true;
            players[c++] = rand;
        }
    
        pos.x = width - Camera.main.aspect * Camera.main.orthographicSize;
        // Picks distinct penguin indices by retrying on repeats; i-- makes the loop redo the same
        // slot.
        for (int i = 0; i < _totalPenguins; i++)
        {
            rand = Random.Range(0, _Penguins.Length);
            unique = true;
            // Compare to already used numbers...
            for (int j = 0; unique && j < i; j++)
            {
                unique &= !(_UsedPenguins[j] == rand);
            }
            if (unique)
            {
                _UsedPenguins[i] = rand;

                _Penguins[rand].transform.position = pos;
                // Permutation value p maps to player p%4+1 and button p/4; e.g. p 6 gives player 3
                // on the second button.
                _Penguins[rand]._playerNumber = (players[i] % 4) + 1;
                _Penguins[rand]._button = _Buttons[players[i] / 4];

                pos.x += width;
            }
            else
                i--;
        }

        // A penguin stays active only if its index was chosen above.
        for (int i = 0; i < _Penguins.Length; i++)
        {
            unique = false;
            for (int j = 0; j < _totalPenguins; j++)
            {
                unique |= (_UsedPenguins[j] == i);
            }
            _Penguins[i].gameObject.SetActive(unique);
        }

        _currentPeng = 0;
        _gameTimer = _timeLimit;
        _UITimer.text = _gameTimer.ToString("#00.00");
        _UITimer.color = Color.black;
        for (int i = 0; i < _ButtonIcons.Length; i++)
        {
            _ButtonIcons[i].SetActive(i < _gameManager.Stage());
        }
	}

	void Update () {
        // _completeTimer stays 0 until the wave finishes, then counts down the 2 s celebration.
        if (_completeTimer == 0)
        {
            _gameTimer -= Time.deltaTime;
            _UITimer.text = _gameTimer.ToString("#00.00");
            if (_gameTimer < 15f)
            {
                _UITimer.color = Color.red;
            }
            if (_gameTimer <= 0)
            {
                _gameManager.OnEndOfGame(false);
            }

            // A started wave has _waveThreshold seconds to reach each next penguin before falling
            // back to the first.
            if (_currentPeng > 0)
            {
                _waveTimer -= Time.deltaTime;
                if (_waveTimer <= 0)
                {
                    _currentPeng = 0;
                }
            }

            // The wave steps only when the current penguin jumps and the next has not started, so
            // penguins must jump in order rather than together.
            if (_Penguins[_UsedPenguins[_currentPeng]].Jumping())
            {
                if (_currentPeng == _totalPenguins - 1 || !_Penguins[_UsedPenguins[_currentPeng + 1]].Jumping())
                {
                    foreach(ParticleSystem cannon in _partyCannons)
                    {
                        cannon.transform.position = _Penguins[_UsedPenguins[_currentPeng]].transform.position;
                        cannon.Emit(25);
                    }
                    _currentPeng++;
                    _waveTimer = _waveThreshold;
                    // _currentPeng now equals _totalPenguins, but from the next frame the else
                    // branch runs, so the index is not read again.
                    if (_currentPeng == _totalPenguins)
                    {
                        foreach (ParticleSystem party in _successParty)
                        {
                            party.Play();
                        }
                        _completeTimer = 2f;
                    }
                }
            }
        }
        else
        {
            _completeTimer -= Time.deltaTime;
            if (_completeTimer <= 0)
            {
                _gameManager.OnEndOfGame(true);
            }
        }
	}
}
