/*
 * Orbits this object around a target transform, driven by one-finger drags for yaw and pitch and
 * by pinch or the mouse scroll wheel for zoom. Update turns the drag offset into angle changes and
 * sets direction flags. LateUpdate then adds a per-frame yaw drift whose sign follows those flags,
 * clamps distance and pitch, and places the object. It also publishes two static scales derived
 * from the zoom distance, and keeps an accelerometer calibration taken at Start.
 */
using UnityEngine;

[System.Serializable]
public class TouchOrbitCamera : MonoBehaviour
{
    public static float tempScale;
    public static float tempScale1;
    /// <summary>
    /// Static, so every instance shares it; Start sets it to the top 80% of the screen, because
    /// touch y counts up from the bottom edge.
    /// </summary>
    public static Rect TouchArea;
    public Transform target;
    public float distanceMin = 10f;
    public float distanceMax = 15f;
    public float distanceInitial = 12.5f;
    private float distanceCurrent;
    public float scrollSpeed = 1f;
    public float xSpeed = 250f;
    public float ySpeed = 120f;

    public int yMinLimit = -40;
    public int yMaxLimit = 80;

    /// <summary>
    /// Start overwrites these defaults from the current rotation.
    /// </summary>
    public float x = 112.7344f;
    public float y = 486.6357f;

    /// <summary>
    /// These flags stay set after the finger lifts, so the LateUpdate drift keeps the last
    /// horizontal direction.
    /// </summary>
    bool right;
    bool left;
    bool up;
    bool down;

    private Vector2 startPos;
    private Matrix4x4 calibrationMatrix;

    public virtual void Start()
    {
        TouchArea = new Rect(Screen.width * 0, Screen.height * 0.2f, Screen.width , Screen.height * 0.8f);
        calibrateAccelerometer();
        var angles = transform.eulerAngles;
        // The yaw is stored negated because LateUpdate builds the rotation with -x.
        x = -angles.y;
        y = angles.x;

        distanceCurrent = distanceInitial;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            if (TouchArea.Contains(Input.touches[0].position))
            {
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:

                        startPos = touch.position;


                        break;
                    case TouchPhase.Moved:

                        // The offset is measured from the Began position, not the previous frame,
                        // so each Moved frame adds the whole offset/90: holding 180 px to the
                        // right adds 2 degrees per frame. Mathf.Sign returns 1 for zero, so a zero
                        // offset takes the positive branch.
                        if (Mathf.Sign(touch.position.x - startPos.x) < 0)
                        {
                            x += (touch.position.x - startPos.x) / 90;
                            right = false;
                            left = true;

                        }
                        else if (Mathf.Sign(touch.position.x - startPos.x) > 0)
                        {
                            x += (touch.position.x - startPos.x) / 90;
                            left = false;
                            right = true;
                        }


                        if (Mathf.Sign(touch.position.y - startPos.y) > 0)
                        {
                            // Dragging upward lowers y, which tilts the pitch down.
                            y -= (touch.position.y - startPos.y) / 90;
                            up = true;
                            down = false;
                        }
                        else if (Mathf.Sign(touch.position.y - startPos.y) < 0)
                        {
                            y -= (touch.position.y - startPos.y) / 90;
                            down = true;
                            up = false;
                        }

                        break;

                    case TouchPhase.Ended:

                        break;


                }

            }

        }


    }

    public virtual void LateUpdate()
    {
        if (target)
        {
            // Right adds 0.5 per frame; left and the no-flag case both subtract it.
            if (right)
            {

                x += 0.5f;
            }
            else if (left)
            {

                x -= 0.5f;
            }
            else
            {

                x -= 0.5f;
            }

            // affect the desired Zoom distance if we roll the scrollwheel by mouse
            distanceCurrent -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
            if (Input.touchCount > 1)
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                Vector2 touchZeroPreviousPosition = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePreviousPosition = touchOne.position - touchOne.deltaPosition;

                float distanceOfTouch = (touchZero.position - touchOne.position).magnitude;
                float prevDistanceOfTouch = (touchZeroPreviousPosition - touchOnePreviousPosition).magnitude;
                // Spreading the fingers by 120 px brings the camera 10 units closer before the
                // clamp.
                distanceCurrent -= (distanceOfTouch - prevDistanceOfTouch) / 12;
            }

            // clamp the zoom min/max
            distanceCurrent = Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);

            // Limits pitch to -40..80 by default.
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            // calculate the desired rotation and position and do it
            Quaternion rotation = Quaternion.Euler(y, -x, 0);
            // Sets the camera distanceCurrent units back along the rotated forward axis from the
            // target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;

            transform.rotation = rotation;
            transform.position = position;
            // At distance 12.5, tempScale is 1.5625 and tempScale1 is 0.8175.
            tempScale = distanceCurrent / 8;
            tempScale1 = 2.38f - tempScale;
           
        }
    }

    /// <summary>
    /// Wraps by at most one 360 step before clamping; for example, 300 becomes -60, then clamps to
    /// -40.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -180)
            angle += 360;
        if (angle > 180)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void calibrateAccelerometer()
    {
        Vector3 accelerationSnapshot = Input.acceleration;

        // Only the direction of the reference vector matters here; the inverse is stored so later
        // readings are expressed relative to this snapshot.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(352.1544f, 0, 0), accelerationSnapshot);

        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, Vector3.one);
        calibrationMatrix = matrix.inverse;
    }

    public virtual Vector3 getAccelerometer(Vector3 acceleration)
    {

        // A reading equal to the Start snapshot maps onto the reference vector's direction.
        return calibrationMatrix.MultiplyVector(acceleration);
    }



}
