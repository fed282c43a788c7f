/*
 * Runs the pre-match countdown in one coroutine started from Start. It shows the initial countdown
 * object, plays this object's AudioSource, and then shows the READY, SET and GO objects in turn,
 * each for its own cooldown and each with a tick sound. Only after GO does it start the tagged
 * music player, push every puck in a random direction, and give control to each
 * PlayerMovementScript in playerMovements. In a 1Player game it also starts the SurvivalTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartTimer : MonoBehaviour {

    public GameObject _initialCooldownObject;
    public GameObject _hintObjects;
    public GameObject _hintObjects2vs2;
    // "READY - SET - ..."
    public GameObject _readyCooldownObject;
    public GameObject _setCooldownObject;
    // "GO!"
    public GameObject _goCooldownObject;

    public GameObject _soundFirst;
    public GameObject _soundLast;

    public GameObject _musicPlayer;

    public PlayerMovementScript[] playerMovements;

    // Cooldowns in seconds
    public float _initialCooldown = 3f;
    public float _readyCooldown = 1f;
    public float _setCooldown = 1f;
    public float _goCooldown = 1f;

    // Use this for initialization
    void Start () {
        StartCoroutine(WaitAndMovePucks());
        // This is set after StartCoroutine, but the coroutine only reads _musicPlayer after its
        // first wait, and by then the field is set.
        _musicPlayer = GameObject.FindWithTag("MusicPlayer");
    }
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator WaitAndMovePucks()
	{
	    // Display initial countdown
        _initialCooldownObject.SetActive(true);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(_initialCooldown);
        _hintObjects.SetActive(false);
        _hintObjects2vs2.SetActive(false);
        _initialCooldownObject.SetActive(false);


        // Display "READY" countdown
        _readyCooldownObject.SetActive(true);
        if (_soundFirst)
            Instantiate(_soundFirst);
	    yield return new WaitForSeconds(_readyCooldown);
	    _readyCooldownObject.SetActive(false);


	    // Display "SET" countdown
	    _setCooldownObject.SetActive(true);
        if (_soundFirst)
            Instantiate(_soundFirst);
        yield return new WaitForSeconds(_setCooldown);
	    _setCooldownObject.SetActive(false);

	    // Display "GO!" countdown
	    _goCooldownObject.SetActive(true);
        if (_soundFirst)
            Instantiate(_soundFirst);
        yield return new WaitForSeconds(_goCooldown);
	    _goCooldownObject.SetActive(false);
        if (_soundLast)
	        Instantiate(_soundLast);

        // With the default cooldowns, this point is reached 3 + 1 + 1 + 1 = 6 seconds of scaled
        // time after Start.
        if (_musicPlayer)
        {
            _musicPlayer.GetComponent<AudioSource>().Play();
        }


	    // move pucks in random direction
		GameObject[] pucks = GameObject.FindGameObjectsWithTag("Puck");
		for(int i=0; i<pucks.Length; i++)
		{
			// Random.Range with int arguments returns an integer from -40 up to 39, so each force
			// component is a whole number, and a force of (0, 0) leaves a puck at rest.
			float xForce = Random.Range(-40, 40);
			float yForce = Random.Range(-40, 40);
			pucks[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, yForce));
		}
        // allow player movement
        for (int i = 0; i < playerMovements.Length; i++)
        {
            playerMovements[i].StartMoving();
            playerMovements[i].SetControllable(true);
        }
        if (PlayerPrefs.GetString("GameType") == "1Player")
        {
            FindObjectOfType<SurvivalTimer>().isCounting = true;
        }
	}
}
