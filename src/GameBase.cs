using UnityEngine;

public class GameBase : MonoBehaviour {

    public bool _testing = true;

    protected GameManager _gameManager;

    void Awake ()
    {
        // With _testing left true, _gameManager stays null and subclasses that call it will throw.
        if (!_testing)
        {
            _gameManager = GameManager.Instance;
        }
    }
	
    void Update ()
    {
	
    }
}
