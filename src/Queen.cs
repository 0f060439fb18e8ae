/*
 * Plays one of three short dance moves on request. Start gathers the three public arrays into
 * _AllDances, so each array needs at least three sprites and Dance takes an index from 0 to 2.
 * Dance shows frame 1 of that set for 0.2 seconds, then Update shows frame 2 for 0.5 seconds and
 * then frame 0.
 */
using UnityEngine;

public class Queen : MonoBehaviour
{
    private SpriteRenderer _sprite;

    private Sprite[][] _AllDances;
    private float _danceDelay;
    private int _currDance; 

    public Sprite[] _Dance1;
    public Sprite[] _Dance2;
    public Sprite[] _Dance3;

    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();

        _AllDances = new Sprite[3][];
        _AllDances[0] = _Dance1;
        _AllDances[1] = _Dance2;
        _AllDances[2] = _Dance3;

        _sprite.sprite = _AllDances[0][0];
    }

    // Update is called once per frame
    void Update()
    {
        if(_danceDelay <= 0)
        {
            // On frame 0 neither branch matches, so the pose stays until Dance is called again.
            if(_sprite.sprite.Equals(_AllDances[_currDance][1]))
            {
                _sprite.sprite = _AllDances[_currDance][2];
                _danceDelay = 0.5f;
            }
            else if(_sprite.sprite.Equals(_AllDances[_currDance][2]))
            {
                _sprite.sprite = _AllDances[_currDance][0];
            }
        }
        else
        {
            _danceDelay -= Time.deltaTime;
        }
    }

    public void Dance(int index)
    {
        _currDance = index;
        _sprite.sprite = _AllDances[_currDance][1];
        _danceDelay = 0.2f;
    }
}
