/*
 * Animates a hand onto and off the table for a kick, with one copy of the motion for the blue side
 * and one for the red. SetupKickBlue or SetupKickRed activates and shows the hand at the out
 * position and starts the move in; Update eases z to the hold position and then sets READY.
 * KickBlue or KickRed starts the move out, during which Update eases x toward the back position
 * while fading alpha, then hides and deactivates the object. The phase string drives every step.
 */
using System;
using UnityEngine;

[Serializable]
public class HandPoke : MonoBehaviour
{	
	/// <summary>
	/// PREP and READY do nothing; an unknown string is logged as an error every frame.
	/// </summary>
	public string phase;
	public float timer;
	public float timeMove;
	
	public bool visible;
	
	public Vector3 holdPositionBlue = new Vector3(-8, 2.48f, 2.55f);
	public Vector3 holdPositionBlueOut = new Vector3(-8, 2.48f, 6);
	public Vector3 holdPositionBlueBack = new Vector3(-14, 2.48f, 2.55f);
	public Vector3 holdEulerRotationBlue = new Vector3(90, 180, 0);
	
	public Vector3 holdPositionRed = new Vector3(8, 2.48f, -2.55f);
	public Vector3 holdPositionRedOut = new Vector3(8, 2.48f, -6);
	public Vector3 holdPositionRedBack = new Vector3(14, 2.48f, -2.55f);
	public Vector3 holdEulerRotationRed = new Vector3(90, 0, 0);
	
	public virtual void OnLaunch (){
		timer = 0;
	}
	
	public virtual void Update ()
	{
		if (phase == "MOVE IN BLUE") {
			
			timer += Time.deltaTime;
			// A timeMove of zero skips the animation, since the timer already exceeds it after the
			// first frame.
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				// Only z moves in; x and y stay at the out position set by Setup. Halfway through,
				// SmoothStep from 6 to 2.55 gives 4.275 with the default values.
				pos.z = Mathf.SmoothStep(holdPositionBlueOut.z, holdPositionBlue.z, timer/timeMove);	
				transform.position = pos;
			} else {
				MoveInBlueDone();
			}
			
		} else if (phase == "MOVE IN RED") {
					
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.z = Mathf.SmoothStep(holdPositionRedOut.z, holdPositionRed.z, timer/timeMove);	
				transform.position = pos;
			} else {
				MoveInRedDone();
			}		
		} else if (phase == "MOVE OUT BLUE") {
			
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.x = Mathf.SmoothStep(holdPositionBlue.x, holdPositionBlueBack.x, timer/timeMove);	
				transform.position = pos;
				Color col = renderer.sharedMaterial.color;
				// Alpha is written to the shared material, so any other renderer using that
				// material fades too.
				col.a = Mathf.SmoothStep(1, 0, timer/timeMove);
				renderer.sharedMaterial.color = col;
			} else {
				MoveOutBlueDone();
			}
			
		} else if (phase == "MOVE OUT RED") {
		
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.x = Mathf.SmoothStep(holdPositionRed.x, holdPositionRedBack.x, timer/timeMove);	
				transform.position = pos;
				Color col = renderer.sharedMaterial.color;
				col.a = Mathf.SmoothStep(1, 0, timer/timeMove);
				renderer.sharedMaterial.color = col;
			} else {
				MoveOutRedDone();
			}
			
		} else if (phase == "PREP") { 
		
		} else if (phase == "READY") { 
			
		} else if (phase == string.Empty) {
			Debug.LogWarning("WARNING: empty HandPoke phase string");	
		} else {
			Debug.Log("ERROR: HandPoke bad phase");
		}
	}

	public virtual void SetupKickBlue ()
	{
		Activate();
		transform.position = holdPositionBlueOut;
		transform.localEulerAngles = holdEulerRotationBlue;
		Show();
		timer = 0;
		phase = "MOVE IN BLUE";
	}

	public virtual void SetupKickRed ()
	{
		Activate();
		transform.position = holdPositionRedOut;
		transform.localEulerAngles = holdEulerRotationRed;
		Show();
		timer = 0;
		phase = "MOVE IN RED";
	}
		
	public virtual void MoveInBlueDone ()
	{
		transform.position = holdPositionBlue;
		transform.localEulerAngles = holdEulerRotationBlue;
		phase = "READY";
	}
	
	public virtual void MoveInRedDone ()
	{
		transform.position = holdPositionRed;
		transform.localEulerAngles = holdEulerRotationRed;
		phase = "READY";
	}
	
	public virtual void KickBlue ()
	{
		transform.position = holdPositionBlue;
		transform.localEulerAngles = holdEulerRotationBlue;
		timer = 0;
		phase = "MOVE OUT BLUE";
	}
	
	public virtual void KickRed ()
	{
		transform.position = holdPositionRed;
		transform.localEulerAngles = holdEulerRotationRed;
		timer = 0;
		phase = "MOVE OUT RED";
	}
	
	public virtual void MoveOutBlueDone ()
	{
		transform.position = holdPositionBlueOut;
		transform.localEulerAngles = holdEulerRotationBlue;
		Hide();
		// The phase stays MOVE OUT BLUE while the object is deactivated; the next Setup call
		// resets it.
		Deactivate();
	}
	
	public virtual void MoveOutRedDone ()
	{
		transform.position = holdPositionRedOut;
		transform.localEulerAngles = holdEulerRotationRed;
		Hide();
		Deactivate();
	}
	
	public virtual void Show ()
	{
		Color col = renderer.sharedMaterial.color;
		col.a = 1;
		renderer.sharedMaterial.color = col;
		visible = true;
	}
	
	public virtual void Hide ()
	{
		Color col = renderer.sharedMaterial.color;
		col.a = 0;
		renderer.sharedMaterial.color = col;
		visible = false;
	}
	
	public virtual void Activate ()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public virtual void Deactivate ()
	{
		gameObject.SetActiveRecursively(false);
	}
}
