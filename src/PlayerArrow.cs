using UnityEngine;

/// <summary>
/// Points the arrow child along the parent's movement direction.
/// </summary>
public class PlayerArrow : MonoBehaviour {

    private PlayerMovementScript myMovementScript;

    // Use this for initialization
    void Start () {
        myMovementScript = GetComponentInParent<PlayerMovementScript>();
    }
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.LookRotation(myMovementScript.GetMovementDirection());
        // LookRotation aims the local Z axis; this -90 degree turn about Y brings the sprite's
        // forward axis onto the direction. A zero direction gives an identity look.
        transform.Rotate(0, -90, 0);
    }
}
