using UnityEngine;
using UnityEngine.UI;

public class EndGameScreen : MonoBehaviour {

    public Text _output;

	// Use this for initialization
	void Start () {
        // Format "#0.0" gives one decimal place, e.g. 12.345 becomes "12.3".
        _output.text = "all waves completed in " + 
                        GameManager.Instance.GetTotalTime().ToString("#0.0") +
                        "s";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
