/*
 * Turns the camera to follow the device gyroscope. Start places a new parent object at the camera
 * and reparents the camera under it. Update then pins that parent to Euler (90, 180, 0) and eases
 * the camera's local rotation toward the gyro attitude turned 180 degrees about z. Without a
 * gyroscope, the rotation is left alone.
 */
using UnityEngine;

[AddComponentMenu("Pixelplacement/GyroscopeCamera")]
public class GyroscopeCamera : MonoBehaviour {

	#region Public Variables
	public bool groundWalk = true;
	public float walkSpeed = 14F;
	#endregion
	
	#region Private Variables
	private bool gyroBool;
	private Gyroscope gyro;
	private Quaternion rotFix;
	private Transform _transform;
	private Vector3 walkDirection;
	private Vector3 referencePoint;
	private float originalGround;
	private GameObject cameraGyroscope;
    private ScreenOrientation prevScreenOrientation;
	#endregion
	
	#region Awake
	private void Awake () {
		Debug.Log ("Clean varaibles! Do we need the parented setup!? Fix adjustmenets to allow Auto Rotation!!!!!! Include controls for tilt if gyro is unavailable!");
	}
	#endregion
	
	#region Start
	private void Start () {
		//Cache Our Transform
		_transform = transform;
		
		//Create Empty Parent Transform
		cameraGyroscope = new GameObject("Camera Gyroscope");
		// Parenting keeps the world position, so after this step the camera's local position is
		// zero.
		cameraGyroscope.transform.position = transform.position;
		transform.parent = cameraGyroscope.transform;	
		
		//Is Gyro Available
		gyroBool = Input.isGyroAvailable;
		
		//Ground Position
		originalGround = _transform.position.y;
		
		//Initialize Gyro
		if(gyroBool) {
			//Gyroscope Object
			gyro = Input.gyro;
			gyro.enabled = true;
			gyro.updateInterval = 1F / 60F;
		}
	}
	#endregion
	
	#region Update
	private void Update () {		
		//Device Orientation
		cameraGyroscope.transform.eulerAngles = new Vector3(90, 180, 0);
		// Half a turn about z, applied after the attitude to map the gyro frame onto the camera.
		rotFix = Quaternion.Euler(new Vector3(0,0,180));
		
		//Use Native Gyro
		if(gyroBool) {
			// With t = deltaTime × 30, a 60 fps frame (t = 0.5) closes half the remaining angle
			// each frame. Slerp clamps t at 1, so at frame times above about 33 ms the camera
			// snaps fully to the target.
			_transform.localRotation = Quaternion.Slerp(transform.localRotation, gyro.attitude*rotFix, Time.deltaTime*30F);									
		} 
	}
	#endregion
}
