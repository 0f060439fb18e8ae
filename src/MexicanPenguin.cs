/*
 * Animates a sprite through idle, crouch and jump poses from one input axis, named by appending
 * _playerNumber to _button (for example "A" and 2 read "A2"). A non-zero axis value crouches, a
 * zero value while crouched jumps, and the jump pose is held for just over half a second before
 * returning to idle. Other code can poll Jumping to see whether the jump pose is showing.
 */
using UnityEngine;

public class MexicanPenguin : MonoBehaviour
{
    private enum States
    {
        idle,
        crouch,
        jump
    };

    private SpriteRenderer _spriteRenderer;
    private States _state;
    private float _timer;

    /// <summary>
    /// Read by index as idle, crouch and jump, so at least three sprites are needed.
    /// </summary>
    public Sprite[] _sprites;
    public string _button;
    public int _playerNumber;
    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _spriteRenderer.sprite = _sprites[0];
        _state = States.idle;
        _timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch(_state)
        {
            case States.idle:
                if(Input.GetAxis(_button + _playerNumber) != 0)
                {
                    Crouch();
                }
                break;
            case States.crouch:
                if(Input.GetAxis(_button + _playerNumber) == 0)
                {
                    Jump();
                }
                break;
            case States.jump:
                _timer += Time.deltaTime;
                // Jump zeroes the timer, so the hold is counted from the jump frame, and the
                // strict greater-than makes it last slightly over 0.5 seconds.
                if(_timer > 0.5f)
                {
                    _timer = 0;
                    _state = States.idle;
                    _spriteRenderer.sprite = _sprites[0];
                }
                break;
        }
    }

    public void Crouch()
    {
        _state = States.crouch;
        _spriteRenderer.sprite = _sprites[1];
    }

    public void Jump()
    {
        _state = States.jump;
        _spriteRenderer.sprite = _sprites[2];
        _timer = 0;
    }

    public bool Jumping()
    {
        return _state == States.jump;
    }
}
