using UnityEngine;

public class PlayerCamControls : MonoBehaviour {
	
	protected GameObject Player;
	protected PlayerControls PlayerScript;
	protected Vector3 camPosition;
	protected string playerGameObjectName = "character_hero";
	public float turnSpeed = 90;
	
	// Use this for initialization
	void Start () {
		Player = GameObject.Find(playerGameObjectName);
		if(!Player) {
			Debug.LogError("In Start() of PlayerCamControls, could not find object " + playerGameObjectName);
		}
		// The offset is taken once at start, in the camera's own axes, since Update steps back
		// out along them. An object missing here has already been logged, and it still fails at
		// this line.
		camPosition = transform.InverseTransformDirection(transform.position - Player.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		// The camera re-centres on the hero, turns with the mouse about world up, then steps back
		// out along its own turned axes, so it orbits the hero level.
		transform.position = Player.transform.position;
		transform.Rotate(0, Input.GetAxis("Mouse X") * turnSpeed * Time.deltaTime, 0, Space.World);
		transform.Translate(camPosition);
	}
}
