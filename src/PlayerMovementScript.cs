/*
 * Moves a player object in a straight line along moveDirection every frame, and lets one key
 * either spin a separate physics body or enter and leave an orbit around an object tagged "Orbit".
 * Trigger contacts with walls flip one component of the direction. Entering or leaving an Orbit
 * trigger records or clears the orbit target. The key does nothing until SetControllable(true) is
 * called, and from then on the player starts moving by itself whenever it is not orbiting. While
 * orbiting, the object turns about the target and moveDirection stays tangent to the circle, so
 * stopping sends it off along that tangent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovementScript : MonoBehaviour
{
    public float speed = 10;
    public bool isMoving = false;

    private bool isTurningX = false;
    private bool isTurningY = false;

    private Vector3 moveDirection;
    public float rotationForce = 2000;
    public bool ableToOrbit = false;
    public bool isOrbiting = false;
    private GameObject orbitObject;

    private bool orbitingLeft = false;

    [SerializeField]
    private KeyCode keyToRotate;
    /// <summary>
    /// Counts down by frame time, so a held key calls HandleMovementRequest once and then again
    /// only after the 0.2 second reset has run out.
    /// </summary>
    private float keyCooldown = 0;

    private bool canBeControlled = false;

    public GameObject rotatingObject;

    public ButtonCooldown cooldownScript;

    void Start()
    {
        // The first heading is the object's own right axis; orbiting or SetMovementDirection
        // replace it later.
        moveDirection = transform.right;
        // With the centre of mass at the local origin, the torque from RotateObject spins the body
        // about its own pivot.
        rotatingObject.GetComponent<Rigidbody2D>().centerOfMass = Vector3.zero;
    }

    void Update()
    {
        keyCooldown -= Time.deltaTime;
        if (Input.GetKey(keyToRotate) && keyCooldown < 0){
            HandleMovementRequest();
            keyCooldown = 0.2f;
        }
        // Once the player is controllable, any frame with neither straight motion nor orbit
        // restarts straight motion, so the player never stays at rest.
        if (!isMoving && !isOrbiting && canBeControlled){
                          isMoving = true;
        }

        if (isMoving)
        {
            // Normalizing keeps the speed at speed units per second, whatever the length of a
            // direction set from outside or taken from the orbit cross product.
            moveDirection.Normalize();
            transform.Translate(moveDirection * Time.deltaTime * speed, Space.World);
        }
        if (isOrbiting){
            if (orbitObject){
                float distance = Vector2.Distance(transform.position, orbitObject.transform.position);

                if (orbitingLeft){
                    // Turns 150 degrees per second counterclockwise about the z axis; forward
                    // crossed with the radius gives the counterclockwise tangent, so the heading
                    // follows the circle.
                    transform.RotateAround(orbitObject.transform.position, Vector3.forward, Time.deltaTime * 150f);
                    Vector3 vectorFromCenter = transform.position - orbitObject.transform.position;
                    moveDirection = Vector3.Cross(Vector3.forward, vectorFromCenter);
                }
                else{
                     // Mirror case: a clockwise turn, and back crossed with the radius gives the
                     // clockwise tangent.
                     transform.RotateAround(orbitObject.transform.position, Vector3.forward, -Time.deltaTime * 150f);
                    Vector3 vectorFromCenter = transform.position - orbitObject.transform.position;
                    moveDirection = Vector3.Cross(Vector3.back, vectorFromCenter);
                }
            }
            else{
                // When the target object is gone, the orbit ends, and the check above restarts
                // straight motion on the next frame.
                isOrbiting = false;
            }
        }
        
    }

    public void StartMoving(){
        isMoving = true;
    }
    public void SetControllable(bool value){
        canBeControlled = value;
    }
    public Vector3 GetMovementDirection(){
        return moveDirection;
    }
    public void SetMovementDirection(Vector3 dir){
        moveDirection = dir;
    }

    void OnGUI(){
        Debug.DrawLine(transform.position, transform.position + moveDirection * 5, Color.green);
        if (isOrbiting){
            
        }
    }

    /// <summary>
    /// Outside an orbit zone the key spins the rotating object; inside one, each press alternates
    /// between starting and stopping the orbit.
    /// </summary>
    public void HandleMovementRequest(){
        if (canBeControlled){
             if (!ableToOrbit){
                RotateObject();
            }
            else if (ableToOrbit && !isOrbiting){
                StartOrbiting();
            }
            else if (ableToOrbit && isOrbiting){
                StopOrbiting();
            }
        }
        
    }

    void RotateObject(){
        // The push goes the way the body already spins, so repeated presses add up; a body at rest
        // or spinning clockwise (angularVelocity ≤ 0) gets a clockwise push.
        if (rotatingObject.GetComponent<Rigidbody2D>().angularVelocity > 0){
            rotatingObject.GetComponent<Rigidbody2D>().AddTorque(rotationForce);
        }
        else
        {
            rotatingObject.GetComponent<Rigidbody2D>().AddTorque(-rotationForce);
        }

        if (cooldownScript){
            cooldownScript.ResetCooldown();
        }
        
        // Plays on animator layer 2, while the orbit animations use layer 1.
        GetComponent<Animator>().Play("Player_PaddleRotate", 2);
    }

    void StartOrbiting(){
        isMoving = false;
        isOrbiting = true;
        // Relies on orbitObject, which OnTriggerEnter2D sets at the same time as ableToOrbit.
        Vector3 vectorFromCenter = transform.position - orbitObject.transform.position;
        // A positive z of radius × heading means the player was already moving counterclockwise
        // around the target, so the orbit keeps the same sense.
        if (Vector3.Cross(vectorFromCenter, moveDirection).z > 0)
        {
            orbitingLeft = true;
        }
        else{
            orbitingLeft = false;
        }

        GetComponent<Animator>().Play("Player_ArrowSizing", 1);
    }

    void StopOrbiting(){
        isOrbiting = false;
        isMoving = true;
        GetComponent<Animator>().Play("Player_ArrowSizing", 1);
    }

    /// <summary>
    /// Each axis has its own flag, and the 0.1 second wait makes a second flip of the same axis in
    /// that window do nothing, for example when two wall colliders are entered at once.
    /// </summary>
    IEnumerator TurnAround(bool horizontalTurn){

        // A horizontal wall reverses the vertical component, and a vertical wall reverses the
        // horizontal one.
        if (horizontalTurn){
            if (!isTurningY){
                isTurningY = true;
                moveDirection.y *= -1;
                yield return new WaitForSeconds(0.1f);
                isTurningY = false;
            }
        }
        else
        {
            if (!isTurningX){
                isTurningX = true;
                moveDirection.x *= -1;
                yield return new WaitForSeconds(0.1f);
                isTurningX = false;
            }
        }
        
    }

    public void SwitchDirection(bool horizontalTurn){
        StartCoroutine(TurnAround(horizontalTurn));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("WallHorizontal")){
            StartCoroutine(TurnAround(true));
        }
        if (other.gameObject.CompareTag("WallVertical") ){
            StartCoroutine(TurnAround(false));
        }

        // Remembers the zone so that the next key press can start an orbit around it.
        if (other.gameObject.CompareTag("Orbit")){
            ableToOrbit = true;
            orbitObject = other.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D other){
        if (other.gameObject.CompareTag("Orbit")){
            ableToOrbit = false;
            orbitObject = null;
        }
    }
}
