/*
 * Mirrors a MOGA game controller's live input onto a 3D model of that controller in the scene.
 * Start caches scene objects, records the standard model's rotation and registers the buttons and
 * axes that MogaInput will report. Each Update checks the connection state. While connected, it
 * picks the Pro or standard model once, looks up that model's parts by name and then calls
 * mogaUpdate every frame. While disconnected, it dims the light, shows the detecting plane and
 * restores both models to the recorded rotation.
 */
using System;
using UnityEngine;

[AddComponentMenu ("Player/JavaScript Version")]
[Serializable]
public class CharacterMovement : MonoBehaviour
{
	private MogaInput mogaInput;

	private GameObject aButton;
	private GameObject bButton;
	private GameObject xButton;
	private GameObject yButton;
	private GameObject startButton;
	private GameObject selectButton;

	private GameObject leftNub;
	private GameObject rightNub;
	
	/// <summary>
	/// Stick rest points for the standard model; a stick snaps back to these whenever both its axes
	/// read zero. They are not looked up for the Pro model.
	/// </summary>
	private GameObject rightNubOrigin;
	private GameObject leftNubOrigin;

	private GameObject mogaCtrl;
	private GameObject mogaCtrlPro;
	
	private GameObject l1button;
	private GameObject r1button;

	private GameObject l2button;
	private GameObject r2button;
	
	private GameObject detectingPlane;

	private GameObject dPadBaseX;
	private GameObject dPadBaseY;
	
	private GameObject sceneLighting;
	
	/// <summary>
	/// Rotation of the standard model taken in Start; both models are restored to it on disconnect
	/// and by the L1+R1 combo.
	/// </summary>
	private Quaternion startRotation;
	
	private bool mogaPro = false;
	/// <summary>
	/// padFound is set once the model's parts have been looked up for the current connection, and
	/// cleared on disconnect so a reconnect repeats the lookup and the Pro choice.
	/// </summary>
	private bool padFound = false;
	
	/// <summary>
	/// On the Pro model these hold accumulated tilt angles in degrees, clamped to plus or minus 20;
	/// on the standard model they hold only the current frame's translation step.
	/// </summary>
	private float Nub1Vertical  = 0;
	private float Nub1Horizontal = 0;
	private float Nub2Vertical = 0;
	private float Nub2Horizontal = 0;
	
	/// <summary>
	/// Last trigger value already applied to the trigger model, on a 0 to 12.5 scale, so each frame
	/// rotates only by the change.
	/// </summary>
	private float oldR2Value;
	private float r2Trigger;
	
	private float oldL2Value;
	private float l2Trigger;
	
	public virtual void Start () {
		
		mogaInput = (MogaInput) gameObject.GetComponent(typeof(MogaInput));
		
		// Keeps the device screen from sleeping while the viewer runs; -1 is Unity's never-sleep
		// value.
		Screen.sleepTimeout = -1;
		
		mogaCtrl = GameObject.Find("Controller_Model");
		mogaCtrlPro = GameObject.Find("Controller_Model_Pro");
		// Taken before either model is hidden by showMogaProController.
		startRotation = mogaCtrl.transform.rotation;
		
		detectingPlane = GameObject.Find("Detecting");
		
		sceneLighting = GameObject.Find("Directional light");
		
		//Register Keys to use
		MogaInput.RegisterInputKey(KeyCode.JoystickButton0, 96);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton1, 97);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton2, 99);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton3, 100);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton4, 102);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton5, 103);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton6, 109);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton7, 108);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton8, 106);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton9, 107);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton10, 104);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton11, 105);
		
		// These last four registrations feed the d-pad checks in mogaUpdate, which only run for
		// the Pro model.
		MogaInput.RegisterInputKey(KeyCode.JoystickButton12, 19);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton13, 20);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton14, 21);
		MogaInput.RegisterInputKey(KeyCode.JoystickButton15, 22);
		

		// These axis names must match the strings mogaUpdate passes to MogaInput.GetAxis.
		MogaInput.RegisterInputAxis("Horizontal", (int)MogaMotionAxis.AXIS_X);
		MogaInput.RegisterInputAxis("Vertical", (int)MogaMotionAxis.AXIS_Y);
		MogaInput.RegisterInputAxis("LookHorizontal", (int)MogaMotionAxis.AXIS_Z);
		MogaInput.RegisterInputAxis("LookVertical", (int)MogaMotionAxis.AXIS_RZ);
		MogaInput.RegisterInputAxis("L2", (int)MogaMotionAxis.AXIS_LTRIGGER);
		MogaInput.RegisterInputAxis("R2", (int)MogaMotionAxis.AXIS_RTRIGGER);
	}
	
	public virtual void Update () {

		// The state is compared every frame, so connecting or disconnecting switches the scene on
		// the next Update.
		if( MogaInput.GetControllerState() == (int)MogaMotionStates.ACTION_STATE_CONNECTED ) {
			
			detectingPlane.renderer.enabled = false;
			sceneLighting.light.intensity = 0.98f;
			
		// The !padFound check limits the model switch and the name lookups to the first connected
		// frame.
		if( MogaInput.GetControllerSupportedVersion() == (int)MogaSupportedControllers.APP_MOGAPRO_SUPPORT && !padFound ) {
				mogaPro = true;
				showMogaProController(true);
				// Assign GameObjects again since Object has been activated by the showMogaProController function
				leftNub = GameObject.Find("Left_Nub_Pro");
				rightNub = GameObject.Find("Right_Nub_Pro");
				
				//Get dPad Pivots
				dPadBaseX = GameObject.Find("DPadX");
				dPadBaseY = GameObject.Find("DPadY");
				
				//Map GameObjects to respond to Controller
				aButton = GameObject.Find("A_Pro");
				bButton = GameObject.Find("B_Pro");
				xButton = GameObject.Find("X_Pro");
				yButton = GameObject.Find("Y_Pro");
				startButton = GameObject.Find("Start_Pro");
				selectButton = GameObject.Find("Select_Pro");
				
				l1button = GameObject.Find("L1_Pro");
				r1button = GameObject.Find("R1_Pro");
				
				//Map GameObjects to L2, R2 Triggers
				l2button = GameObject.Find("L2_Pro");
				r2button = GameObject.Find("R2_Pro");
				
				padFound = true;
		} else if(MogaInput.GetControllerSupportedVersion() == (int)MogaSupportedControllers.APP_MOGA_SUPPORT && !padFound) {
			// The standard model gets no d-pad or L2/R2 parts, so those fields stay unset and
			// mogaUpdate skips them when mogaPro is false.
			mogaPro = false;
			showMogaProController(false);
			
			//Get GameObjects
			aButton = GameObject.Find("A");
			bButton = GameObject.Find("B");
			xButton = GameObject.Find("X");
			yButton = GameObject.Find("Y");
			startButton = GameObject.Find("Start");
			selectButton = GameObject.Find("Select");
			leftNub = GameObject.Find("Left_Stick");
			rightNub = GameObject.Find("Right_Stick");
			
			//Get Nub Origins
			rightNubOrigin = GameObject.Find("RightNubOrigin");
			leftNubOrigin = GameObject.Find("LeftNubOrigin");
			
			l1button = GameObject.Find("Left_Trigger");
			r1button = GameObject.Find("Right_Trigger");
			
			padFound = true;
		}
		
		//Update Button Logic
		if(padFound)
			mogaUpdate();

	} else {
		sceneLighting.light.intensity = 0.4f;
		// Forces the next connected frame to choose a model and look up its parts again.
		padFound = false;
		detectingPlane.renderer.enabled = true;
		//Reset Attitude
		mogaCtrlPro.transform.rotation = startRotation;
		mogaCtrl.transform.rotation = startRotation;
		}
	}
	
	
	/// <summary>
	/// Called from Update only after the parts for the current model were found; mogaPro decides
	/// which set of objects is driven.
	/// </summary>
	public virtual void mogaUpdate() {
		//register Left Motion XY
		if(MogaInput.GetAxis("Horizontal") == 0 && MogaInput.GetAxis("Vertical") == 0) {
			// Zero on both axes means the stick is released: the Pro nub returns to the
			// controller's orientation and the standard stick returns to its origin point.
			if(mogaPro)
				leftNub.transform.rotation = mogaCtrlPro.transform.rotation;
			else 
				leftNub.transform.position = leftNubOrigin.transform.position;
				
		}
		else {
			if(mogaPro) {
				
				// Calculate x Rotation of Nub
				Nub1Horizontal -= MogaInput.GetAxis("Horizontal") * 100f * 0.02f;
				Nub1Vertical += MogaInput.GetAxis("Vertical") * 100f * 0.02f;
				
				Nub1Vertical = ClampAngle(Nub1Vertical, -20, 20);
				Nub1Horizontal = ClampAngle(Nub1Horizontal, -20, 20);
				
				Quaternion localRotation = Quaternion.Euler(Nub1Vertical, Nub1Horizontal, 0 );
				
				// Composing with the controller's rotation keeps the tilt relative to the model as
				// it turns.
				leftNub.transform.rotation = mogaCtrlPro.transform.rotation * localRotation;
			} else {
				// This is plain assignment, not accumulation: the stick moves by axis times
				// deltaTime each frame, and Vertical is negated before moving along local up.
				Nub1Vertical = -MogaInput.GetAxis("Vertical") * 1 * Time.deltaTime;
				Nub1Horizontal = MogaInput.GetAxis("Horizontal") * 1 * Time.deltaTime;
			
				leftNub.transform.Translate(Vector3.up * Nub1Vertical);
				leftNub.transform.Translate(Vector3.left * Nub1Horizontal);
			}
		}
		
		//register Right Motion XY
		if(MogaInput.GetAxis("LookHorizontal") == 0 && MogaInput.GetAxis("LookVertical") == 0) {
			if(mogaPro)
				rightNub.transform.rotation = mogaCtrlPro.transform.rotation;
			else 
				rightNub.transform.position = rightNubOrigin.transform.position;
				
		}
		else {
			if(mogaPro) {
				
				// Calculate x Rotation of Nub
				Nub2Horizontal -= MogaInput.GetAxis("LookHorizontal") * 100f * 0.02f;
				Nub2Vertical += MogaInput.GetAxis("LookVertical") * 100f * 0.02f;
				
				Nub2Vertical = ClampAngle(Nub2Vertical, -20, 20);
				Nub2Horizontal = ClampAngle(Nub2Horizontal, -20, 20);
				
				Quaternion localRotation = Quaternion.Euler(Nub2Vertical, Nub2Horizontal, 0 );
				
				rightNub.transform.rotation = mogaCtrlPro.transform.rotation * localRotation;
			} else {
				// The right stick uses the same per-frame translation as the left stick.
				Nub2Vertical = -MogaInput.GetAxis("LookVertical") * 1 * Time.deltaTime;
				Nub2Horizontal = MogaInput.GetAxis("LookHorizontal") * 1 * Time.deltaTime;
			
				rightNub.transform.Translate(Vector3.up * Nub2Vertical);
				rightNub.transform.Translate(Vector3.left * Nub2Horizontal);
			}
		}
		
		
		// Nub clicks, L2/R2 and the d-pad are handled only for the Pro model, whose parts were
		// looked up for that case.
		if(mogaPro) {
			//Check Nub Buttons
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton8))
				leftNub.transform.Translate(0, 0, -0.03f);
			// Each press offset is undone by the matching release, so the part returns to rest as
			// long as both events arrive.
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton8))
				leftNub.transform.Translate(0, 0, 0.03f);
			
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton9))
				rightNub.transform.Translate(0, 0, -0.03f);
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton9))
				rightNub.transform.Translate(0, 0, 0.03f);
			
			//Check Trigger Events
			l2Trigger = MogaInput.GetAxis("L2") * 12.5f;
			// The trigger value is scaled to 0..12.5 and clamped, then compared with the last
			// applied value.
			l2Trigger = Mathf.Clamp(l2Trigger, 0, 12.5f);
				
			// Rotation follows the change. From 0 to 5 the else branch runs, where diff = 0 - 5 =
			// -5 rotates by -5. Going back to 2, diff = 2 - 5 = -3 and the rotation is +3. The
			// part's z offset from rest therefore stays at minus the trigger value.
			if((l2Trigger != oldL2Value)) {
				if(!(l2Trigger > oldL2Value)) {
				float l2Diff = l2Trigger - oldL2Value;
					l2button.transform.Rotate(0, 0, -(l2Diff), Space.Self);
					oldL2Value = l2Trigger;
				} else {
					if(!(l2Trigger < oldL2Value)) {
						float l2Diff = oldL2Value - l2Trigger;
						l2button.transform.Rotate(0, 0, l2Diff, Space.Self);
						oldL2Value = l2Trigger;
					}
				}
		}
			
			// R2 uses the same scheme as L2.
			r2Trigger = MogaInput.GetAxis("R2") * 12.5f;
			r2Trigger = Mathf.Clamp(r2Trigger, 0, 12.5f);
				
			if((r2Trigger != oldR2Value)) {
				if(!(r2Trigger > oldR2Value)) {
					float r2Diff = r2Trigger - oldR2Value;
					r2button.transform.Rotate(0, 0, -(r2Diff), Space.Self);
					oldR2Value = r2Trigger;
				} else {
					if(!(r2Trigger < oldR2Value)) {
						float r2Diff = oldR2Value - r2Trigger;
						r2button.transform.Rotate(0, 0, r2Diff, Space.Self);
						oldR2Value = r2Trigger;
					}
				}
			}
			//Check Dpad Events
			
			//Dpad Up
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton12))
				dPadBaseX.transform.Rotate(0, 0, -7.5f, Space.Self);
			
			// Up and down turn dPadBaseX about local z in opposite directions; each release
			// reverses its press.
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton12))
				dPadBaseX.transform.Rotate(0, 0, +7.5f, Space.Self);
			
			//Dpad Down
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton13))
				dPadBaseX.transform.Rotate(0, 0, 7.5f, Space.Self);
			
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton13))
				dPadBaseX.transform.Rotate(0, 0, -7.5f, Space.Self);
			
			
			//Dpad Left
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton14))
				dPadBaseY.transform.Rotate(+7.5f, 0, 0, Space.Self);
			
			// Left and right tilt dPadBaseY about local x in the same press-and-reverse way.
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton14))
				dPadBaseY.transform.Rotate(-7.5f, 0, 0, Space.Self);

			
			// Dpad Right
			if(MogaInput.GetKeyDown(KeyCode.JoystickButton15))
				dPadBaseY.transform.Rotate(-7.5f, 0, 0, Space.Self);
			
			if(MogaInput.GetKeyUp(KeyCode.JoystickButton15))
				dPadBaseY.transform.Rotate(+7.5f, 0, 0, Space.Self);
		}
	//Check Button Events
		
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton0))
			aButton.transform.Translate(0, 0, -0.03f);
		
		// Face buttons sink 0.03 along local z on press and rise back on release, for both models.
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton0))
			aButton.transform.Translate(0, 0, 0.03f);

		if(MogaInput.GetKeyDown(KeyCode.JoystickButton1))
			bButton.transform.Translate(0, 0, -0.03f);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton1))
			bButton.transform.Translate(0, 0, 0.03f);
		
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton2))
			xButton.transform.Translate(0, 0, -0.03f);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton2))
			xButton.transform.Translate(0, 0, 0.03f);

		if(MogaInput.GetKeyDown(KeyCode.JoystickButton3))
			yButton.transform.Translate(0, 0, -0.03f);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton3))
			yButton.transform.Translate(0, 0, 0.03f);
		
		//L1 Trigger Events
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton4))
			l1button.transform.Translate(0, -0.03f, 0);
		
		// Shoulder buttons move along local y rather than z.
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton4))
			l1button.transform.Translate(0, 0.03f, 0);
		
		//R1 Trigger Events
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton5))
			r1button.transform.Translate(0, -0.03f, 0);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton5))
			r1button.transform.Translate(0, 0.03f, 0);
		
		//Start/Select Button Events
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton6))
			selectButton.transform.Translate(0, 0, -0.03f);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton6))
			selectButton.transform.Translate(0, 0, 0.03f);

		if(MogaInput.GetKeyDown(KeyCode.JoystickButton7))
			startButton.transform.Translate(0, 0, -0.03f);
		
		if(MogaInput.GetKeyUp(KeyCode.JoystickButton7))
			startButton.transform.Translate(0, 0, 0.03f);
		
		
		// detect B+A to Reset Velocity and angularVelocity of RigidBody
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton0) && MogaInput.GetKeyDown(KeyCode.JoystickButton1)) {
			// Both keys must report GetKeyDown in the same frame, so the combo fires only when A
			// and B go down together; it stops the model's motion without changing its
			// orientation.
			if(mogaPro) {
				mogaCtrlPro.rigidbody.angularVelocity = Vector3.zero;
				mogaCtrlPro.rigidbody.velocity = Vector3.zero;
			} else {
				mogaCtrl.rigidbody.angularVelocity = Vector3.zero;
				mogaCtrl.rigidbody.velocity = Vector3.zero;
			}
		}
	
		
		// detect L1 + R1 Reset Rotation
		if(MogaInput.GetKeyDown(KeyCode.JoystickButton4) && MogaInput.GetKeyDown(KeyCode.JoystickButton5)) {
			// L1 and R1 pressed in the same frame also restore the recorded start rotation.
			if(mogaPro) {
				mogaCtrlPro.transform.rotation = startRotation;
				mogaCtrlPro.rigidbody.angularVelocity = Vector3.zero;
				mogaCtrlPro.rigidbody.velocity = Vector3.zero;
			} else {
				mogaCtrl.transform.rotation = startRotation;
				mogaCtrl.rigidbody.angularVelocity = Vector3.zero;
				mogaCtrl.rigidbody.velocity = Vector3.zero;
			}
		}
	} //End of function mogaUpdate()
	
	/// <summary>
	/// Deactivates one model before activating the other, so only one is shown and later
	/// GameObject.Find calls resolve parts of the visible model.
	/// </summary>
	public virtual void showMogaProController(bool showPad) {
		if(showPad) {
			mogaCtrl.SetActiveRecursively(false);
			mogaCtrlPro.SetActiveRecursively(true);
		} else {
			mogaCtrlPro.SetActiveRecursively(false);
			mogaCtrl.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Wraps the angle by at most one turn and then clamps it. With min -20 and max 20, an input of
	/// 25 returns 20, and -370 becomes -10, which is already inside the range.
	/// </summary>
	public virtual float ClampAngle (float angle, float min, float max) {
		  if (angle < -360)
			  angle += 360;
		  if (angle > 360)
			  angle -= 360;
		
		  return Mathf.Clamp (angle, min, max);
	}
}
