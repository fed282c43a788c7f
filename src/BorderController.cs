/*
 * Every frame, stretches and places up to four border objects so they sit just outside the
 * camera's visible area. It finds the view's half-size by converting the screen's top-right corner
 * to world space and subtracting the camera position. Horizontal borders are then scaled to 2.1
 * times the half-width, a little wider than the full view, and vertical borders to 2.1 times the
 * half-height.
 */
using UnityEngine;



public class BorderController : MonoBehaviour
{
    public Camera myCamera;
    public GameObject topBorder;
    public GameObject bottomBorder;
    public GameObject leftBorder;
    public GameObject rightBorder;

    // Update is called once per frame
    void Update()
    {
        Vector3 worldtopright = myCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Example: a camera at (0,0) showing 10 by 6 world units gives (5, 3), the half-width and
        // half-height.
        worldtopright = worldtopright - myCamera.transform.position;

        Vector3 localscale = worldtopright;
        Vector3 pos;

        localscale.y = 1;
        localscale.x *= 2.1f;

        // An unassigned border is skipped, so any subset of the four may be set.
        if (topBorder)
        {
            pos = myCamera.transform.position;
            // Adding the collider's half-height moves the border's inner edge onto the view edge
            // rather than its centre.
            pos.y += worldtopright.y + topBorder.GetComponent<Collider2D>().bounds.extents.y;
            topBorder.transform.position = pos;
            topBorder.transform.localScale = localscale;
        }
        if (bottomBorder)
        {
            pos = myCamera.transform.position;
            pos.y -= worldtopright.y + bottomBorder.GetComponent<Collider2D>().bounds.extents.y;
            bottomBorder.transform.position = pos;
            bottomBorder.transform.localScale = localscale;
        }

        localscale = worldtopright;
        localscale.x = 1;
        localscale.y *= 2.1f;

        if (leftBorder)
        {
            pos = myCamera.transform.position;
            pos.x -= worldtopright.x + leftBorder.GetComponent<Collider2D>().bounds.extents.x;
            leftBorder.transform.position = pos;
            leftBorder.transform.localScale = localscale;
        }
        if (rightBorder)
        {
            pos = myCamera.transform.position;
            pos.x += worldtopright.x + rightBorder.GetComponent<Collider2D>().bounds.extents.x;
            rightBorder.transform.position = pos;
            rightBorder.transform.localScale = localscale;
        }
    }
}
