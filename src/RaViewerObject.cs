using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch pinch and toolbar drags feed desiredDistance, which is applied as a uniform localScale.
/// xDeg and yDeg feed the rotation.
/// </summary>
public class RaViewerObject : MonoBehaviour {
	public Transform target;
	public Vector3 targetOffset;
	public float distance = 2.0f;
	public float maxDistance = 1.0f;
	public float minDistance = 0.02f;
	public float xSpeed = 200.0f;
	public float ySpeed = 200.0f;
	public int yMinLimit = -80;
	public int yMaxLimit = 80;
	public int zoomRate = 40;
	public float panSpeed = 0.3f;
	public float zoomDampening = 5.0f;
	public float moveUpSpeed = 5;

	private float xDeg = 0.0f;
	private float yDeg = 0.0f;
	private float currentDistance;
	private float desiredDistance;
	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion rotation;
	private Vector3 position;

	float previousDist = 0.0f;
	public bool zoomPlus = false;
	public bool zoomMoin = false;
	[SerializeField]
	private RectTransform imagePreview;
	
	void Start() { Init(); }
	/// <summary>
	/// Both Start and OnEnable reset the state, so each re-enable returns to the initial distance
	/// and the current rotation.
	/// </summary>
	void OnEnable() { Init(); }
	
	public void Init()
	{
		currentDistance = distance;
		desiredDistance = distance;

		//be sure to grab the current rotations as starting points.
		position = this.transform.position;
		rotation = this.transform.rotation;
		currentRotation = this.transform.rotation;
		desiredRotation = this.transform.rotation;

		// Vector3.Angle is unsigned (0 to 180), so the starting degrees carry no sign.
		xDeg = Vector3.Angle(Vector3.right, transform.right);
		yDeg = Vector3.Angle(Vector3.up, transform.up);
	}
	
	private bool isInsidePreview(Vector2 pos)
	{
		return true;
	}

	private bool flagPointerNotHoverUI() {
		foreach (Touch t in Input.touches) {
			if (EventSystem.current.IsPointerOverGameObject(t.fingerId)) {
				return false;
			}
		}
		return true;
	}

	void LateUpdate()
	{
		if (Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved && flagPointerNotHoverUI())
			{
				Vector2 pos = Input.GetTouch(0).deltaPosition;
				manipModel3DV2(pos.x, pos.y);
			}
		}

		if (Input.touchCount > 1)
        {
            // A new pinch starts from the fingers' current spread.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                previousDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // Store both touches.
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                Vector2 touchZeroPos = touchZero.position ;
                Vector2 touchOnePos = touchOne.position;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float currentMagnitude = Vector2.Distance (touchZeroPos, touchOnePos);

                // If the result is positive, it means the fingers are getting farther apart or further away from each other

                // If the result is negative, it means the fingers are getting closer together or nearer to each other
                if (currentMagnitude < previousDist) {
                    zoomMoin = true;
                } else {
                    zoomPlus = true;
                }

                previousDist = currentMagnitude;
            }
        }

        Quaternion previousRotation = desiredRotation;

        float previousDesiredDistance = desiredDistance;

        desiredRotation = Quaternion.Euler (yDeg, xDeg, 0);
		currentRotation = transform.rotation;
		// Each frame the rotation covers dt times zoomDampening of the remaining angle. For
		// example, 0.02 × 5 covers 10% of it.
		rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
		transform.rotation = rotation;

		if(zoomPlus == true)
		{
			// The step is proportional to the current distance. With dt 0.02, zoomRate 40 and
			// distance 0.5, it is 0.05 × 0.02 × 40 × 0.5 = 0.02.
			desiredDistance -= -0.05f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
			zoomPlus = false;
		}
		else if(zoomMoin == true)
		{
			desiredDistance -= 0.05f * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
			zoomMoin = false;
		}

		//	Clamp the zoom min/max
		desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);
		//	For smoothing of the zoom, lerp distance
		currentDistance = Mathf.Lerp (currentDistance, desiredDistance, Time.deltaTime * zoomDampening);

        // Scale is applied only on frames where the target rotation did not change.
        if(desiredRotation == previousRotation)
        {
            transform.localScale = new Vector3(currentDistance, currentDistance, currentDistance);
        }
       
	}

	void manipModel3DV2(float _val, float _valY) 
	{
		// Each input is limited to ±20 and then divided by 4, so one call turns at most 5 degrees
		// per axis.
		if(_val > 20.0f)
			_val = 20.0f;
		if(_valY > 20.0f)
			_valY = 20.0f;
		if(_val < -20.0f)
			_val = -20.0f;
		if(_valY < -20.0f)
			_valY = -20.0f;

		xDeg += _val / 4f;
		yDeg += _valY / 4f;

		//Clamp the vertical axis for the orbit
		xDeg = Mathf.Clamp(xDeg, -90, 90);
		yDeg = Mathf.Clamp(yDeg, -90, 90);

		//	Set the target desired rotation and current rotation
		Quaternion desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
		Quaternion rotation = gameObject.transform.rotation;
		Quaternion tRotationResult = Quaternion.Lerp(rotation, desiredRotation, Time.deltaTime * zoomDampening);

        gameObject.transform.rotation = tRotationResult;
	}

	public void rotateUpAxes(float _deltaMove)
	{
		// The raw delta is added without a clamp.
		this.xDeg += _deltaMove;
	}

	public void scaleUpAxes(float _deltaMove)
	{
		// A delta of 10 with dt 0.02, zoomRate 40 and distance 0.5 adds 0.1 × 0.02 × 40 × 0.5 =
		// 0.04.
		desiredDistance += (_deltaMove / 100) * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance);
	}
}
