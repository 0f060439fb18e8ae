/*
 * Runs the river race. Start shows only the river for the current stage, may mirror it vertically,
 * and gives each boat two distinct random player numbers from 1 to 4. Update ends the game as a
 * failure when time runs out or both boats are banked, and as a success when a boat passes
 * _EndGoal.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRiver : GameBase {

    public GameObject[] _Rivers;

    public Transform[] _Boats;

    public float _GameTime;
    public Text _UITimer;

    private float[] _PaddleForces;
    private float _EndGoal;
    private float _GameTimer;

    // Use this for initialization
    void Start ()
    {
        // Tracks which of the four player numbers are taken so no player is assigned twice.
        bool[] used = new bool[4];
        int i;
        Vector3 scale = Vector3.one;
        if (Random.Range(0, 2) == 0)
        {
            scale.y = -1;
        }

        for(i = 0; i < _Rivers.Length; i++)
        {
            _Rivers[i].transform.localScale = scale;
            _Rivers[i].SetActive(i == _gameManager.Stage() - 1);
        }

        // Half the view width in world units; e.g. size 5 and aspect 16/9 give about 8.89.
        _EndGoal = Camera.main.orthographicSize * Camera.main.aspect;
        _GameTimer = _GameTime;

        foreach(Transform t in _Boats)
        {
            do
            {
                i = Random.Range(0, used.Length);
            } while (used[i]);
            used[i] = true;
            t.GetComponent<Boat>()._players[0] = i + 1;

            do
            {
                i = Random.Range(0, used.Length);
            } while (used[i]);
            used[i] = true;
            t.GetComponent<Boat>()._players[1] = i + 1;
        }
    }

    void Update()
    {
        _GameTimer -= Time.deltaTime;
        _UITimer.text = _GameTimer.ToString("#00.00");
        if (_GameTimer < 15f)
        {
            _UITimer.color = Color.red;
        }

        // Only the first ending condition met in a frame is reported.
        if (_GameTimer <= 0 || (_Boats[0].GetComponent<Boat>().Banked() &&
                            _Boats[1].GetComponent<Boat>().Banked()))
        {
            _gameManager.OnEndOfGame(false);
            return;
        }

        foreach(Transform t in _Boats)
        {
            if (t.position.x > _EndGoal)
            {
                _gameManager.OnEndOfGame(true);
                return;
            }
        }
    }
}
