/*
 * Runs the glass-breaking minigame from the microphone. After a 1 s intro it records from the last
 * listed microphone into a looping clip played through _audio, and each frame TestSound raises
 * _vibration while any output sample is over _threshold. _vibration decays at _cooldown per second
 * and sets how far two glass copies shake around the first, through Perlin noise and
 * _VibrationDist. Passing _breakLimit swaps in the broken glass. After time runs out or the glass
 * breaks, a 2 s end state stops the microphone and reports success only if the glass broke.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameWineWhine : GameBase {
    
    public AudioSource _audio;
    public Text _UITimer;
    public GameObject[] _glasses;
    public GameObject _brokenGlass;
    public AnimationCurve _VibrationDist;

    public float _gameTime = 10f;
    public float _cooldown = 0.5f;
    public float _breakLimit = 2f;
    public float _threshold = 0.025f;

    /// <summary>
    /// Index into Microphone.devices set in SetupDevices; it stays 0 when no device is found.
    /// </summary>
    int _bestDevice;

    enum States
    {
        intro,
        record,
        end
    }
    States _state;
    float _timer;

    float[] _samples;

    public int lineCount = 100;
    public float maxHeight = 1f;
    private float _vibration;

    bool _broke;

    void Start ()
    {
        _state = States.intro;
        // The 1 s intro before recording starts.
        _timer = 1f;
        SetupDevices();

        _samples = new float[lineCount];
        _vibration = 0;

        _UITimer.text = _gameTime.ToString("#00.00");
    }

    void SetupDevices()
    {
        int minFreq = 0, maxFreq = 0;

        if (Microphone.devices.Length == 0)
        {
            Debug.LogError("No microphones found");
        }
        else
        {
            for (int i = 0; i < Microphone.devices.Length; i++)
            {
                Microphone.GetDeviceCaps(Microphone.devices[i], out minFreq, out maxFreq);

                print("Found device " + Microphone.devices[i] + " with min freq: " + minFreq + ", max freq: " + maxFreq);
            }
            // The last device is the one used; the loop above only logs each device's
            // capabilities.
            _bestDevice = Microphone.devices.Length - 1;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        Vector3 randTrans = Vector3.zero;
        // Shake size follows the curve at the fraction of the break limit reached; e.g. _vibration
        // 1 with a limit of 2 evaluates the curve at 0.5, then halves the result.
        float maxDist = 0.5f * _VibrationDist.Evaluate(_vibration / _breakLimit);
        // The noise input grows with both time and shake size, so stronger vibration also shakes
        // faster.
        float noiseInput = 5.4321f * maxDist * Time.time;

        switch(_state)
        {
            case States.intro:
                _timer -= Time.deltaTime;
                if (_timer <= 0)
                {
                    _state = States.record;
                    // A looping clip of _gameTime whole seconds at 44100 Hz; playback starts 0.5 s
                    // after recording begins.
                    _audio.clip = Microphone.Start(Microphone.devices[_bestDevice], true, (int)_gameTime, 44100);
                    _audio.PlayDelayed(0.5f);
                    _timer = 0;
                    _broke = false;
                }
                break;
            case States.record:
                // record
                TestSound();
                if (_timer < _gameTime)
                {
                    _timer += Time.deltaTime;
                    _vibration = Mathf.MoveTowards(_vibration, 0, _cooldown * Time.deltaTime);

                    // Both copies restart at the base glass each frame and move in opposite
                    // directions, so the shake stays centred and does not drift.
                    Vector3 glassPosition = _glasses[0].transform.position;
                    _glasses[1].transform.position = glassPosition;
                    _glasses[2].transform.position = glassPosition;

                    randTrans.x = maxDist *  Mathf.PerlinNoise(noiseInput, noiseInput / 2.13f);
                    randTrans.y = maxDist *  Mathf.PerlinNoise(noiseInput / 2.15f, noiseInput);
                    
                    _glasses[1].transform.Translate(randTrans);
                    _glasses[2].transform.Translate(-randTrans);

                    // Setting _timer to _gameTime makes the next frame move to the end state.
                    if (_vibration > _breakLimit)
                    {
                        _glasses[0].SetActive(false);
                        _glasses[1].SetActive(false);
                        _glasses[2].SetActive(false);
                        _brokenGlass.SetActive(true);
                        _broke = true;
                        _timer = _gameTime;
                    }

                    _UITimer.text = (_gameTime - _timer).ToString("#00.00");
                }
                else
                {
                    _state = States.end;
                    _timer = 0;
                }
                break;
            case States.end:
                _timer += Time.deltaTime;
                if (_timer > 2)
                {
                    Microphone.End(Microphone.devices[_bestDevice]);
                    // Success means the glass broke, not that it lasted the full time.
                    _gameManager.OnEndOfGame(_broke);
                }
                break;
        }
	}

    void FixedUpdate ()
    {

    }

    void TestSound()
    {
        bool loud = false;
	    // Reads the latest samples played on channel 0, as many as _samples holds (lineCount).
	    _audio.GetOutputData(_samples, 0);

        if (!Microphone.IsRecording(Microphone.devices[_bestDevice]))
        {
            return;
        }

        for (int i = 0; i <= _samples.Length-1; i++)
        {
            // A sample counts only when its scaled value is above _threshold, so with a positive
            // maxHeight, negative swings never count.
            loud |= _samples[i] * maxHeight > _threshold;
        }
        // _vibration grows by elapsed time while a sample is over _threshold.
        if (loud)
        {
            _vibration += Time.deltaTime;
        }
    }
}
