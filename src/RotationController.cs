/*
 * Turns ObjectToRotate, or this transform if none is set, from aim input with smoothing, optional
 * noise, clamping and a decaying pitch kick. Aim stores a direction that Update adds each frame,
 * scaled by sensitivity, to target angles. The shown angles then ease toward those targets and are
 * clamped. Yaw about up and pitch about left are applied on top of the starting local rotation.
 * Sensitivity is chosen once at Start from the stored "sensitivity" value that Settings writes.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Character/InputControllerMobile")]
public class RotationController : MonoBehaviour
{
    [HideInInspector]
    Vector2 mouseDirection;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

	[HideInInspector]
	public float sensitivityXMult = 1.0f;

	[HideInInspector]
	public float sensitivityYMult = 1.0f;


    public GameObject ObjectToRotate;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float delayMouse = 3.0F;
    public float noiseX = 0.1F;
    public float noiseY = 0.1F;
    public bool Noise;
    float rotationX = 0F;
    float rotationY = 0F;
    float rotationXtemp = 0F;
    float rotationYtemp = 0F;
    Quaternion originalRotation;
    float noisedeltaX = 0F;
    float noisedeltaY = 0F;
    float breathHolderValtarget = 1.0f;
    float breathHolderVal = 1.0f;

    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 rotationDif;
    [HideInInspector]
    public Vector3 positionDif;
    Vector3 lastRotation;
    Vector3 localCameraPositionTemp;
    Quaternion localCameraRotationTemp;
    Vector3 localCameraRotationOffset;

    float stunY = 0;
    public float clamXMin;
    public float clamXMax;
    public float clamYMin;
    public float clamYMax;


    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
        originalRotation = transform.localRotation;
        CheckSensitivity();
        // Overrides the inspector values so yaw can never go below -15 degrees.
        minimumX = -15f;
         clamXMin = -15f;
    }


    void CheckSensitivity()
    {
        // An unset key reads as 0 and gets the same 1.2 as a stored 3. Exact float equality
        // matches because Settings stores these same literals. Any other value keeps the
        // inspector's 15.
        if (PlayerPrefs.GetFloat("sensitivity") == 0)
        {
            sensitivityX = 1.2f;
            sensitivityY = 1.2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 0.1f)
        {
            sensitivityX = 0.3f;
            sensitivityY = 0.3f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 1f)
        {
            sensitivityX = 0.5f;
            sensitivityY = 0.5f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 2f)
        {
            sensitivityX = 0.7f;
            sensitivityY = 0.7f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 3f)
        {
            sensitivityX = 1.2f;
            sensitivityY = 1.2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 4f)
        {
            sensitivityX = 2f;
            sensitivityY = 2f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 5f)
        {
            sensitivityX = 3f;
            sensitivityY = 3f;
        }
        else if (PlayerPrefs.GetFloat("sensitivity") == 6f)
        {
            sensitivityX = 4f;
            sensitivityY = 4f;
        }
    }

    public void CameraForceRotation(Vector3 axis)
    {
        localCameraRotationOffset = axis;
    }

    void FixedUpdate()
    {
        // Eases the forced offset back toward zero at a rate of 3 per second.
        localCameraRotationOffset = Vector3.Lerp(localCameraRotationOffset, Vector3.zero, Time.deltaTime * 3f);
    }

    public void Aim(Vector2 direction)
    {
        mouseDirection = direction;
    }

    void Update()
    {
        // The kick loses a twentieth each frame, so 5 becomes 4.75, then about 4.51.
        stunY += (0-stunY) / 20;
        if (Noise)
        {
            // Integer Random.Range(-10, 10) gives -10 to 9. The noise drifts toward that target by
            // a hundredth of the gap times deltaTime.
            noisedeltaX += ((Mathf.Cos(Time.time) * Random.Range(-10, 10) / 5 * noiseX) - noisedeltaX) / 100 * Time.deltaTime;
            noisedeltaY += ((Mathf.Sin(Time.time) * Random.Range(-10, 10) / 5 * noiseY) - noisedeltaY) / 100 * Time.deltaTime;
        }
        else
        {
            noisedeltaX = 0;
            noisedeltaY = 0;
        }

        // The targets take raw input. mouseDirection is not cleared here, so a held value keeps
        // turning the view every frame until Aim sets a new one.
        rotationXtemp += (mouseDirection.x * sensitivityX * sensitivityXMult) + (noisedeltaX * breathHolderVal * Time.deltaTime);
        rotationYtemp += (mouseDirection.y * sensitivityY * sensitivityYMult) + (noisedeltaY * breathHolderVal * Time.deltaTime);
        // With delayMouse 3, a target of 30 and an angle of 0, the angle goes to 10, then about
        // 16.7. At timeScale 0 the angle freezes while the target still grows.
        rotationX += ((rotationXtemp - rotationX) / delayMouse )* Time.timeScale;
        rotationY += ((rotationYtemp - rotationY) / delayMouse )* Time.timeScale;

        // Pinning the target at the limit as well stops it from building up past the edge, so
        // reversing responds at once.
        if (rotationX >= clamXMax) {
            rotationX = clamXMax;
            rotationXtemp = clamXMax;
        }
        if (rotationX <= clamXMin) {
            rotationX = clamXMin;
            rotationXtemp = clamXMin;
        }

        // Both ranges apply, so the narrower limit wins. The pitch target is clamped too, so it
        // cannot build up beyond the pitch limits.
        rotationX = ClampAngle (rotationX, minimumX, maximumX,clamXMin,clamXMax);
        rotationY = ClampAngleY (rotationY, minimumY, maximumY,clamYMin,clamYMax);
        rotationYtemp = ClampAngleY (rotationYtemp, minimumY, maximumY,clamYMin,clamYMax);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        // stunY adds the kick set by Stun on top of the player's pitch.
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        if (ObjectToRotate)
        {
            ObjectToRotate.transform.localRotation = originalRotation * xQuaternion * yQuaternion;

        }
        else {
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        // Moves a tenth of the way toward the Holdbreath target each frame.
        breathHolderVal += (breathHolderValtarget - breathHolderVal) / 10;
    }

    public void Holdbreath(float val)
    {
        breathHolderValtarget = val;
    }

    public void Stun(float val)
    {
        stunY = val;
    }
		
	/// <summary>
	/// For example, angle 50 with clamXMax 40 and max 360 returns 40.
	/// </summary>
	static float ClampAngle(float angle, float min, float max,float clamXMin,float clamXMax)
    {
		if (angle < clamXMin)
			angle = clamXMin;
		if (angle > clamXMax)
			angle = clamXMax;
        return Mathf.Clamp(angle, min, max);
    }
		
	/// <summary>
	/// Out-of-range values stop at the clam limits and are then clamped to min/max.
	/// </summary>
	static float ClampAngleY(float angle, float min, float max,float clamYMin,float clamYMax)
	{
		if (angle < clamYMin) {
			angle = clamYMin;
		}
		if (angle > clamYMax) {
			angle = clamYMax;
		}
		return Mathf.Clamp(angle, min, max);
	}

}
