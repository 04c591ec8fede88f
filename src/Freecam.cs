/*
 * Moves and turns this GameObject from player input, with an optional on-screen switch for a
 * light. Each frame, Update rotates the transform by the mouse movement and moves it along its own
 * axes while movement keys are held. OnGUI draws a toggle only when a light is assigned, and it
 * writes the stored on/off state back to that light on every GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class Freecam : MonoBehaviour {
	public float mouseSpeed = 5.0f;
	public float speed = 10.0f;
	public Light dynamicLight;
	private bool lightOn = true;
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	public virtual void OnGUI()
	{
		if (dynamicLight) {
			lightOn = GUILayout.Toggle(lightOn, "Enable Dynamic Light.");
			(dynamicLight as Light).enabled = lightOn;
		}
	}
	// Update is called once per frame
	public virtual void Update () {
		float mouseX = Input.GetAxis("Mouse X");
		float mouseY = Input.GetAxis("Mouse Y");
		// Mouse deltas are not scaled by deltaTime, so the turn depends on mouse travel and not on
		// frame rate. The Y delta is negated so that moving the mouse up pitches upward.
		transform.eulerAngles = transform.eulerAngles + new Vector3(-mouseY, mouseX, 0)*mouseSpeed;
		if(Input.GetKey("w")||Input.GetKey("up"))
		{
			// The result is in units per second. For example, speed 10 with a 0.02 s frame moves
			// 0.2 units. When opposite keys are held, both moves apply and cancel out.
			transform.position = transform.position + transform.forward*speed*Time.deltaTime;
		}
		if(Input.GetKey("s")||Input.GetKey("down"))
		{
			transform.position = transform.position + -transform.forward*speed*Time.deltaTime;
		}
		if(Input.GetKey("a")||Input.GetKey("left"))
		{
			transform.position = transform.position + -transform.right*speed*Time.deltaTime;
		}
		if(Input.GetKey("d")||Input.GetKey("right"))
		{
			transform.position = transform.position + transform.right*speed*Time.deltaTime;
		}
		if(Input.GetKey("space"))
		{
			transform.position = transform.position + transform.up*speed*Time.deltaTime;
		}
		if(Input.GetKey("z"))
		{
			transform.position = transform.position + -transform.up*speed*Time.deltaTime;
		}
	}
	
	public virtual void Main() {
	}
}
