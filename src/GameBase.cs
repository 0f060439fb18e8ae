using UnityEngine;

public class GameBase : MonoBehaviour {

    public bool _testing = false;

    protected GameManager _gameManager;

    void Awake ()
    {
        // With _testing set, _gameManager stays null and subclasses that call it will throw.
        if (!_testing)
        {
            _gameManager = GameManager.Instance;
        }
    }
	
    void Update ()
    {
	
    }
}
