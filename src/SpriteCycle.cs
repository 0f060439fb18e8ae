using UnityEngine;

public class SpriteCycle : MonoBehaviour
{
    private SpriteRenderer _sprite;

    private int _currSprite;
    private float _currDelay;

    public Sprite[] _sprites;
    /// <summary>
    /// _delays[i] is how long _sprites[i] stays shown, so it needs at least as many entries as
    /// _sprites.
    /// </summary>
    public float[] _delays;

    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _currSprite = 0;
        _sprite.sprite = _sprites[_currSprite];
        _currDelay = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _currDelay += Time.deltaTime;
        if(_currDelay >= _delays[_currSprite])
        {
            _currSprite = ++_currSprite % _sprites.Length;
            _sprite.sprite = _sprites[_currSprite];
            // Reset to zero rather than subtracting, so leftover frame time is dropped.
            _currDelay = 0;
        }
    }
}
