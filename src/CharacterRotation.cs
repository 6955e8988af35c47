/*
 * Spins this object about its Y axis. While the first touch is moving, the turn follows that
 * finger's horizontal drag; otherwise it turns slowly by itself.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour
{
    public Transform target;

    public float speed = 2.0f;

    private void Start()
    {


    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                // A drag to the right turns the object negatively about Y. For example, a 10-pixel
                // drag with speed 2 in a 0.02 s frame turns it by -0.32 degrees.
                transform.Rotate(new Vector3(0, -1 * (touchDeltaPosition.x * speed * 0.8f * Time.deltaTime), 0));
                // Returning here skips the idle spin, so a dragging frame never adds both
                // rotations.
                return;
            }
        }

        transform.Rotate(new Vector3(0, -1 * (speed * 0.1f * Time.deltaTime), 0));
    }
}
