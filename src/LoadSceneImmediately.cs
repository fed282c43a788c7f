/*
 * On start, runs a coroutine that waits waitingTime seconds of scaled game time and then loads the
 * scene named SceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadSceneImmediately : MonoBehaviour {
    public string SceneToLoad;
    public float waitingTime;
    // Use this for initialization
    void Start () {
        StartCoroutine(WaitAndLoadScene(waitingTime));
	}
    IEnumerator WaitAndLoadScene(float s)
    {
        yield return new WaitForSeconds(s);
        SceneManager.LoadScene(SceneToLoad);
    }
}
