/*
 * Each frame, clamps the Rigidbody2D's angular velocity to plus or minus velocityThreshhold and
 * keeps the sign of the spin; with the default of 20, a spin of -35 becomes -20.
 */
using UnityEngine;

public class PlayerLimitRotation : MonoBehaviour {
    [SerializeField] float velocityThreshhold = 20.0f;
    float originalAngularDrag;
    Rigidbody2D myRigidbody;
	// Use this for initialization
	void Start () {
        myRigidbody = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Mathf.Abs(myRigidbody.angularVelocity) > velocityThreshhold)
        {
            if(myRigidbody.angularVelocity < 0)
            {
                myRigidbody.angularVelocity = -velocityThreshhold;
            }
            else
            {
                myRigidbody.angularVelocity = velocityThreshhold;
            }
        }
	}
}
