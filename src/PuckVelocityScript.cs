using UnityEngine;

/// <summary>
/// Drag applies only above the threshold. Fast pucks are braked back toward it, while slower ones
/// coast without losing speed.
/// </summary>
public class PuckVelocityScript : MonoBehaviour
{
    private Rigidbody2D myRigidbody;

    [SerializeField]
    private float velocityThreshhold = 25;
    [SerializeField]
    private float drag = 3;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (myRigidbody.velocity.magnitude > velocityThreshhold)
        {
            myRigidbody.drag = drag;
        }
        else{
            myRigidbody.drag = 0;
        }
    }
}
