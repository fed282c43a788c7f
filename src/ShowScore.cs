/*
 * Shows player myPlayerNumber's score (1 to 4) from the _ScoreCounter object in this TextMesh and
 * refreshes it every frame; any other number leaves the text unchanged.
 */
using UnityEngine;

public class ShowScore : MonoBehaviour
{
    private GameObject _scoreCounter; 
    private TextMesh _text;

    public int myPlayerNumber;

    void Start()
    {
        // Looked up once by name, so the object has to exist when this starts.
        _scoreCounter = GameObject.Find("_ScoreCounter");
        _text = GetComponent<TextMesh>();
    }

    void Update()
    {
        if (myPlayerNumber == 1){
            _text.text = _scoreCounter.GetComponent<ScoreCounter>().GetPlayer1Score().ToString();
        }
        if (myPlayerNumber == 2){
            _text.text = _scoreCounter.GetComponent<ScoreCounter>().GetPlayer2Score().ToString();
        }
        if (myPlayerNumber == 3){
            _text.text = _scoreCounter.GetComponent<ScoreCounter>().GetPlayer3Score().ToString();
        }
        if (myPlayerNumber == 4){
            _text.text = _scoreCounter.GetComponent<ScoreCounter>().GetPlayer4Score().ToString();
        }
    }
}
