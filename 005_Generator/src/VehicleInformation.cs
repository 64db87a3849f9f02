using UnityEngine;

/// <summary>
/// Reperesents the vehicle and road information. The values is updated continuously
/// in the AIRunner so that the information always is up to date.   The information
/// hold all data needed for the trackchecker, agent and controller classes to perform
/// there tasks.   
/// </summary>
public class VehicleInformation {
	
	public Vector3 vehiclePosition;
	public Quaternion vehicleRotation;
	public Vector3 targetDirection;
	public Vector3 forwardDirection;
	public Vector3 rightDirection;
	public Vector3 upwardDirection;
	public Vector3 currentNodeForward;
	public Vector3 currentNodeUpVector;
	public Vector3 currentNodeDirection;
	
	public float steeringAngle;
	public float pitchAngle;
	public float currentNodeAngle;
	public float currentNodeDistance;
	
	/// <summary>
	/// Time step of the current update, for scaling per-frame changes.
	/// </summary>
	public float dt;
	
	/// <summary>
	/// Wall and border distances are stored per side so left and right can be compared directly.
	/// </summary>
	public float leftWallDistance;
	public float rightWallDistance;
	public float leftBorderDistance;
	public float rightBorderDistance;
	/// <summary>
	/// Speed limit taken at destinationPosition, not at the vehicle's current position.
	/// </summary>
	public float  destinationMaxSpeed;
	public float banking;
	
	public Quaternion currentNodeRotation;
	
	public Vector3 currentNodePosition;
	public Vector3 destinationPosition;
	public Vector3 leftBorderPosition;
	public Vector3 rightBorderPosition;
	public Vector3 leftWallPosition;
	public Vector3 rightWallPosition;
	
	public Vector3 leftBorderDirection;
	public Vector3 rightBorderDirection;
	public Vector3 leftWallDirection;
	public Vector3 rightWallDirection;
	
	public Vector3 velocity;
	
	/// <summary>
	/// Derived from velocity each read, so it is always non-negative and has no direction.
	/// </summary>
	public float currentSpeed{
		get{return velocity.magnitude;}
	}
}
