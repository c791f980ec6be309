/*
 * Holds the base behaviour for draggable barber tools, plus a touch result type and shared tag
 * names. Selecting a tool records the offset between the pointer's world point and the tool.
 * Shaving drags the tool with that offset kept while the left button is held. CheckRaycastMouse
 * also tracks frame-to-frame movement and decides whether collisions count. CollideObject filters
 * hits and forwards them to the virtual OnCollisionDetection for subclasses. OnDeselect reparents
 * the tool and lets Update move it back to defaultPos.
 */
using UnityEngine;

public class TouchDetect
{
	public Vector3 pos;
	public RaycastHit hit;
}
public static class Tags
{
	public static string player = "Player";
	public static string devider = "Devider";
	public static string tools = "Tools";
	public static string Hair = "Hair";
	public static string Beard = "Beard";
	public static string Scratch = "Scratch";
	public static string Foam = "Foam";
}
public class Tools : MonoBehaviour
{
	public Vector3 defaultPos;
	public bool canLerp;
	public float yOffset = 20f;
	public float zOffset = 0.32f;
	public float lerpSpeed = 5f;

	bool isSelected;

	public Vector3 previousTouchPos;
	public Vector3 currentTouchPos;
	public Vector3 differ;
	public Vector2 v2SwipeSpeed;

	public bool canDetectCollision;
	public bool IsSelected
	{
		get
		{
			return isSelected;
		}
		set
		{
			// Setting true calls CheckRaycastMouse, which also shifts the stored touch positions,
			// and saves the pointer-to-tool offset that Shaving keeps.
			isSelected = value;
			if(value)
			{
				TouchDetect touch = CheckRaycastMouse();
				offset = touch.pos - transform.position;
			}
		}
	}
	public bool canEraseFromUpSide = true;
	protected virtual void OnEnable()
	{
		transform.localPosition = defaultPos;
		previousTouchPos = Vector3.zero;
	}
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if(canLerp)
		{
			// MoveTowards moves at most lerpSpeed units per second, so at 5 a 1-unit gap closes in
			// about 0.2 s. Under 0.05 the tool snaps home and its rotation resets.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, defaultPos, lerpSpeed * Time.deltaTime);
			if( Vector3.Distance( transform.localPosition , defaultPos ) < 0.05f )
			{
				canLerp = false;
				transform.localPosition = defaultPos;
				transform.localEulerAngles = Vector3.zero;
			}
		}
	}
	private Vector3 offset;
	public TouchDetect CheckRaycastMouse()
	{
		previousTouchPos = currentTouchPos;
		TouchDetect touchNFeel = new TouchDetect ();
		// The pointer is raised by yOffset pixels and placed zOffset beyond the near clip plane,
		// so the tool sits slightly above the finger.
		touchNFeel.pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + yOffset, Camera.main.nearClipPlane + zOffset));
		currentTouchPos = touchNFeel.pos;
		differ = currentTouchPos - previousTouchPos;
		v2SwipeSpeed = new Vector2(differ.x, differ.y);
		Debug.Log(v2SwipeSpeed.magnitude + "v2swipespeed...........");
        // With canEraseFromUpSide, only downward moves count: a previous y of 1.0 and current y of
        // 0.9 give differ.y -0.1, which enables detection. OnEnable zeroes previousTouchPos, so
        // the first move is measured from the origin.
        if(canEraseFromUpSide)
        {
            if (differ.y < 0)
            {
                canDetectCollision = true;
            }
            else
            {
                canDetectCollision = false;
            }
        }else
        {
            canDetectCollision = true;
        }
		return touchNFeel;
	}
	public void Shaving()
	{
		canLerp = false;
		if(Input.GetMouseButton(0))
		{
			TouchDetect touch = CheckRaycastMouse();
			transform.position = touch.pos - offset;
				// Tilts the tool toward a point 20 pixels above the pointer on the near clip
				// plane.
				transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 20, Camera.main.nearClipPlane)));
		}
	}
	public void OnDeselect()
	{
		// defaultPos is a local position, so reparenting comes first for Update to move the tool
		// back under the camera position.
		transform.SetParent(GameManager.instance.cameraPosition.transform);
		canLerp = true;
		IsSelected = false;
		if(TutorialController.instance != null)
		{
			if(TutorialController.instance.tutorialstep == 4)
			{
				if(GameManager.instance.doneButton.interactable == true)
				{
					TutorialController.instance.TaskTutorials();
				}
			}
		}
	}
	public void CollideObject(Collider other)
	{
		// Hits are ignored unless the tool is held and not returning. A divider tag does not call
		// CanClickDoneButton, but it still reaches OnCollisionDetection.
		if(!IsSelected)
			return;
		if(canLerp)
			return;
		if(other.gameObject.tag != Tags.devider)
			GameManager.instance.CanClickDoneButton();
		OnCollisionDetection(other);
	}
	public virtual void OnCollisionDetection(Collider other)
	{
	}
}
