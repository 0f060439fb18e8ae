/*
 * Holds the game's flow across scenes as a persistent object found by name. Update advances a
 * state machine from setup through splash and the main menu into stage minigames, with a break
 * scene between stages, and game scenes call OnEndOfGame when they finish. Each stage plays every
 * scene in _StageGameIndices once in random order, tracked in _played. Once all are played,
 * OnStageComplete raises _stage and loads a break, and past _MaxStages the game ends. Build
 * indices are fixed: 0 setup, 1 splash, 2 menu, and the last two are the success and failure
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public enum States
    {
        setup,
        splash,
        mainMenu,
        gameBreak,
        gameStage,
        gameOver
    };

    public int[] _StageGameIndices;
    public int[] _BreakGameIndices;
    public int _MaxStages = 3;

    private static GameManager _instance;

    /// <summary>
    /// Looks up the object named GameManager on first use; if that lookup throws, scene 0 is loaded
    /// and null is returned for this call.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                try
                {
                    _instance = GameObject.Find("GameManager").GetComponent<GameManager>();
                }
                catch
                {
                    Debug.LogError("Failed to find the game manager, going to set up");
                    SceneManager.LoadScene(0);
                }
            }
            return _instance;
        }
    }

    private States _gameState;
    private int _stage;
    private bool[] _played;
    private float _totalTimePlayed;

    void Start ()
    {
        // Survives scene loads, so _stage, _played and the total time carry across minigames.
        DontDestroyOnLoad(gameObject);
        _played = new bool[_StageGameIndices.Length];
    }
	
	void Update ()
    {
        switch (_gameState)
        {
            // _stage starts at -1, so the splash waits until OnFadeComplete raises it to 0 before
            // the menu loads.
            case States.setup:
                _stage = -1;
                _gameState = States.splash;
                SceneManager.LoadScene(1);
                break;
            case States.splash:
                if (_stage == 0)
                {
                    LoadMainMenu();
                }
                break;
            case States.mainMenu:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.Quit();
                }
                else if (Input.GetKeyDown(KeyCode.S) || Input.GetButtonDown("Cross1"))
                {
                    StartNewGame();
                }
                break;
            case States.gameStage:
                if (Input.GetKeyDown(KeyCode.R))
                {
                    LoadMainMenu();
                }

                // Time accrues only during stage and break scenes, and S ends the current game as
                // a success.
                _totalTimePlayed += Time.deltaTime;

                if (Input.GetKeyDown(KeyCode.S))
                {
                    OnEndOfGame(true);
                }
                break;
            case States.gameBreak:
                if (Input.GetKeyDown(KeyCode.R))
                {
                    LoadMainMenu();
                }

                _totalTimePlayed += Time.deltaTime;

                if (Input.GetKeyDown(KeyCode.S))
                {
                    OnEndOfGame(true);
                }
                break;
            case States.gameOver:
                if (Input.GetAxis("Cross1") != 0)
                {
                    LoadMainMenu();
                }
                break;
            default:
                Debug.LogError("Unhandled state: " + _gameState);
                break;
        }
    }

    public void LoadMainMenu()
    {
        _gameState = States.mainMenu;
        SceneManager.LoadScene(2);
    }

    public int Stage()
    {
        return _stage;
    }

    public States State()
    {
        return _gameState;
    }

    /// <summary>
    /// True only when every stage game is played; an empty _played counts as complete.
    /// </summary>
    public bool StageCompleted()
    {
        bool complete = true;
        foreach(bool b in _played)
        {
            complete = complete && b;
        }
        return complete;
    }

    public void OnStageComplete()
    {
        // With _MaxStages 3, finishing stages 1 and 2 leads to a break, and finishing stage 3 ends
        // the game in success.
        if (_stage < _MaxStages)
        {
            _stage++;
            for (int i = 0; i < _played.Length; i++)
            {
                _played[i] = false;
            }

            _gameState = States.gameBreak;
            LoadNextGame(true);
        }
        else
        {
            GameOver(true);
        }
    }

    public void GameOver(bool success)
    {
        print("gameover");
        _gameState = States.gameOver;
        if (!success)
        {
            // The last build scene is shown on failure and the one before it on success.
            SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings - 1);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings - 2);
        }
    }

    public float GetTotalTime()
    {
        return _totalTimePlayed;
    }

    public void StartNewGame()
    {
        for (int i = 0; i < _played.Length; i++)
        {
            _played[i] = false;
        }
        _gameState = States.gameStage;
        // With gameStage set and _played cleared, the OnEndOfGame call takes its last branch and
        // loads a random stage game.
        _stage = 1;
        OnEndOfGame(true);
        _totalTimePlayed = 0;
    }

    public void OnEndOfGame(bool success)
    {
        if (!success)
        {
            GameOver(false);
        }
        else if (_gameState == States.gameBreak)
        {
            _gameState = States.gameStage;
            LoadNextGame(false);
        }
        else if (StageCompleted())
        {
            OnStageComplete();
        }
        else
        {
            LoadNextGame(false);
        }
    }

    public void LoadNextGame(bool isBreak)
    {
        int r = 1;
        int count = 0;
        if (isBreak)
        {
            r = _BreakGameIndices[Random.Range(0, _BreakGameIndices.Length)];
            print("Loading break");
        }
        else
        {
            r = Random.Range(0, _StageGameIndices.Length);
            // Probes forward from a random start, wrapping, to the first unplayed game; e.g. with
            // 3 games, index 1 played and a start of 1, index 2 is chosen.
            while (_played[r] && count < _StageGameIndices.Length)
            {
                r = (r + 1) % _StageGameIndices.Length;
                count++;
            }
            if (count == _StageGameIndices.Length)
            {
                Debug.LogError("Did a full loop, looks like all games were played!");
            }
            else
            {
                // _played is indexed by position in _StageGameIndices, and r is then replaced by
                // the build index.
                _played[r] = true;
                print("Game scene #" + r + " hasn't been played, loading that");
                r = _StageGameIndices[r];
            }
        }
        print("Loading game scene " + r);
        SceneManager.LoadScene(r);
    }

    /// <summary>
    /// Raising _stage from -1 to 0 lets the splash state open the menu.
    /// </summary>
    public void OnFadeComplete()
    {
        _stage++;
    }
}
