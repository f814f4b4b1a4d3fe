/*
 * Lets the player drag the platform. Start creates a kinematic helper object with a SpringJoint
 * attached to this Rigidbody. While the button is held, Update moves that helper horizontally at
 * the platform's starting height, and the spring pulls the platform after it.
 */
using UnityEngine;

public class PlatformControllerScript : MonoBehaviour {
	bool bDragging;
	Rigidbody rb;
	Camera cam;
	Vector3 positionOrigin;
	Vector3 panOrigin;
	public float panSpeed = 1f;
	float lockedYPos;

	SpringJoint m_SpringJoint;
	const float k_Spring = 55f;
	const float k_Damper = 15f;
	const float k_Drag = 10f;
	const float k_AngularDrag = 5f;
	const float k_Distance = 0.1f;
	const bool k_AttachToCenterOfMass = false;

	// Use this for initialization
	void Start () {
		cam = Camera.main;
		lockedYPos = transform.position.y;

		rb = GetComponent<Rigidbody> ();

		if (!m_SpringJoint) {
			GameObject go = new GameObject ("Platform dragger");
			Rigidbody body = go.AddComponent<Rigidbody> ();
			m_SpringJoint = go.AddComponent<SpringJoint> ();

			// Kinematic, so the helper moves only where Update places it and the spring forces act
			// on the platform alone.
			body.isKinematic = true;
		}

		m_SpringJoint.anchor = Vector3.zero;
		m_SpringJoint.spring = k_Spring;
		m_SpringJoint.damper = k_Damper;
		m_SpringJoint.maxDistance = k_Distance;
		m_SpringJoint.connectedBody = rb;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			bDragging = true;
			panOrigin = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			positionOrigin = m_SpringJoint.transform.position;
		}

		if (Input.GetMouseButton (0)) {
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition) - panOrigin;

			print ("orig" + panOrigin);
			print ("delta" + pos);

			float newX = m_SpringJoint.transform.position.x;
			// Screen-up drag maps to +x and screen-right drag maps to -z. Each frame adds the
			// whole offset from the press point, so holding a 0.1 viewport offset with panSpeed 1
			// keeps moving the helper by 0.1 per frame.
			newX += (pos.y * panSpeed);

			float newZ = m_SpringJoint.transform.position.z;
			newZ -= (pos.x * panSpeed);

			m_SpringJoint.transform.position = new Vector3(newX, lockedYPos, newZ);
		}

		if (Input.GetMouseButtonUp (0)) {
			bDragging = false;
		}
	}
}
