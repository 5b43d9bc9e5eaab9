/*
 * Turns single-finger taps on tagged 3D objects into external actions. Each frame, Update waits
 * for a lone touch that has just ended. HandleButtons then raycasts from the camera and matches
 * the hit object's tag against the table that Init builds. AnimAndActionButton tweens the object's
 * depth and runs the matched action, which opens a URL, once the tween finishes. The isPush flag
 * ignores new taps while a tween runs, and CanInteract lets other code switch input off.
 */
using System;
using UnityEngine;
using System.Linq;

public class SocialButtonManager : MonoBehaviour {

	const float _animButtonDuration = 0.4f;

	const float MinZButton = 0.158f;
	const float MaxZButton = 5.0f;

	/// <summary>
	/// Set in Awake, so Instance is null until this component wakes, and a later instance replaces
	/// it.
	/// </summary>
	private static SocialButtonManager instance;

	private SocialAction[] socialActions;

	public static SocialButtonManager Instance {
		get { return instance; }
	}

	public bool CanInteract = true;

	[SerializeField]
	private Camera _camera;

	private bool isPush = false;

	[SerializeField]
	private string phone;

	[SerializeField]
	private string email;

	GameObject CurrentButton3D;

	void Awake () {
		instance = this;
		Init ();
	}

	void Init () {
		socialActions = new SocialAction[] {
			new SocialAction () {Tag = "Phone", Action = Phone},
			new SocialAction () {Tag = "Email", Action = Email},
			new SocialAction () {Tag = "Linkedin", Action = Linkedin},
			new SocialAction () {Tag = "Website", Action = WebSite},
			new SocialAction () {Tag = "Gmap", Action = Gmap},
			new SocialAction () {Tag = "Viadeo", Action = Viadeo}
		};
	}

	void Update () {
		if (isPush || !CanInteract)
			return;

		if (!isInputForButton())
			return;

		HandleButtons ();
	}


	bool isInputForButton () {
		// Acting on Ended runs the action when the finger lifts; frames with two or more touches
		// are ignored.
		return Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended;
	}

	void HandleButtons () {
		RaycastHit hit;

		Vector3 inputPosition = Input.touches[0].position;
		Ray ray = _camera.ScreenPointToRay (inputPosition);

		if (Physics.Raycast (ray, out hit)) {
			Transform hitTransform = hit.transform;
			string tag = hitTransform.tag;
			// SingleOrDefault gives null for an unknown tag but throws if two entries share a tag,
			// so the tags in Init must stay unique.
			SocialAction socialActionTag = (from t in socialActions where t.Tag == tag select t).SingleOrDefault();
			
			if (socialActionTag != null) {
				AnimAndActionButton (hitTransform.gameObject, socialActionTag.Action);
			}

		}
	}

	public void Phone () {
		Application.OpenURL ("tel://"+phone);
	}

	void WebSite () {
		Application.OpenURL ("http://www.company.example");
	}

	void Gmap () {
		Application.OpenURL ("https://goo.gl/maps/ExampleMapLink");
	}

	public void Email () {
		Application.OpenURL ("mailto:"+email);
	}

	void Linkedin () {
		Application.OpenURL("https://fr.linkedin.com/pub/jean-dupont/00/000/000");
	}

	void Viadeo () {
		Application.OpenURL ("http://fr.viadeo.com/fr/profile/jean.dupont");
	}

	void AnimAndActionButton(GameObject button3d, Action end) {
		// Store the button before starting the tween, because CallOnUpdate reads this field on
		// every tick; isPush keeps a later tap from replacing it until the animation ends.
		isPush = true;
		CurrentButton3D = button3d;
		float startZ = button3d.transform.localScale.z;
		TweenManager.Instance.FadePingPong (CallOnUpdate, startZ, MinZButton, _animButtonDuration, () => {
			isPush = false;
			end ();
		});
	}	

	void CallOnUpdate(float f) {
		// Every tick sets x and y to MinZButton, so the button's original x and y scale are not
		// kept; only z follows the tween value.
		CurrentButton3D.transform.localScale = new Vector3 (MinZButton, MinZButton, f);
	}
}
