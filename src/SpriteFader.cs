/*
 * Fades the attached sprite in and out through a state counter. It waits _preFade seconds from
 * fully transparent white, raises alpha over _fadeIn seconds, holds for _delay seconds and lowers
 * alpha over _fadeOut seconds. Then it enables _FollowOn to chain the next fader and notifies
 * GameManager. State 4 has no case, so nothing more happens. A negative _delay jumps straight to
 * state 4, leaving the sprite visible with no notification.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteFader : MonoBehaviour
{
    private SpriteRenderer _sprite;
    private Color _colour;
    private int state;
    private float _timer;

    public SpriteFader _FollowOn;

    public float _preFade;
    public float _fadeIn;
    public float _delay;
    public float _fadeOut;

    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _colour = Color.white;
        _colour.a = 0;
        _sprite.color = _colour;
        state = 0;
    }

    // Update is called once per frame
    void Update()
    {
        switch(state)
        {
            case 0 :
                _timer += Time.deltaTime;
                if(_timer >= _preFade)
                {
                    state++;
                }
                break;
            case 1:
                // Alpha grows in proportion to frame time: with _fadeIn 2 and 0.02 second frames
                // it gains 0.01 per frame, reaching 1 after about 100 frames, and it may overshoot
                // slightly.
                _colour.a += Time.deltaTime / _fadeIn;
                _sprite.color = _colour;
                if(_colour.a >= 1)
                {
                    state++;
                    _timer = _delay;
                    if(_timer < 0){state = 4;}
                }
                break;
            case 2:
                _timer -= Time.deltaTime;
                if(_timer <= 0)
                {
                    state++;
                }
                break;
            case 3:
                _colour.a -= Time.deltaTime / _fadeOut;
                _sprite.color = _colour;
                if(_colour.a <= 0)
                {
                    state++;
                    if(_FollowOn != null)
                    {
                        _FollowOn.enabled = true;
                    }
                    GameManager.Instance.OnFadeComplete();
                }
                break;
        }
    }
}
