/*
 * While isMoving is true, moves its object every frame by moveDirection times speed times frame
 * time.
 */
using UnityEngine;

public class BehaviourMove : MonoBehaviour
{
    public Vector3 moveDirection;
    public float speed = 5f;
    public bool isMoving = true;

    private void Start()
    {
    }

    private void Update()
    {
        if (isMoving)
        {
            transform.Translate(moveDirection * Time.deltaTime * speed);
        }
    }
}
