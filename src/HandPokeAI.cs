/*
 * Drives the computer player's hand through a push that shoots the ball and a kick that kicks it.
 * Each action is armed with a delay, waits in a PRE phase, eases along x in Update, and on arrival
 * calls the ball and the match or game. Pushes aim at the ball's current position plus offsets,
 * while kicks run between two fixed positions. Update does nothing while the game is paused, so
 * delays and moves stall with it.
 */
using System;
using UnityEngine;

[Serializable]
public class HandPokeAI : MonoBehaviour
{	
	public string phase;
	public float timer;
	public float timeMove;
	//pushing
	public float pushXStart;
	public float pushXOffset;
	public float pushXEnd;
	public float pushY;
	public float pushZOffset;
	public float pushZ;
	public Vector3 pushEulerAngles;
	//kicking
	public Vector3 kickOutPos;
	public Vector3 kickInPos;
	public Vector3 kickEulerAngles;
	
	private float timeDelay;
	
	public virtual void OnLaunch (){
		timer = 0;
		// PUSH OUT is the idle state; nothing moves until an AI method arms a delay.
		phase = "PUSH OUT";
	}
	
	public virtual void Update ()
	{	
		if (Game.PAUSED) {
			return;
		}
		
		if (phase == "PRE PUSH") {
			timer += Time.deltaTime;
			// The delay counts scaled frame time from when the action was armed.
			if (timer > timeDelay)
				PushMoveIn();
		} else  if (phase == "PRE KICK") {
			timer += Time.deltaTime;
			if (timer > timeDelay)
				KickMoveIn();
		} else if (phase == "MOVE IN KICK") {
			
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				// Only x changes during the kick; y and z stay at kickOutPos as set when the kick
				// was armed.
				pos.x = Mathf.SmoothStep(kickOutPos.x, kickInPos.x, timer/timeMove);
				transform.position = pos;
			} else {
				KickMoveInDone();
			}
				
		} else if (phase == "MOVE OUT KICK") {
			
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.x = Mathf.SmoothStep(kickInPos.x, kickOutPos.x, timer/timeMove);	
				transform.position = pos;
			} else {
				KickMoveOutDone();
			}

		} else if (phase == "MOVE IN PUSH") {
			
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.x = Mathf.SmoothStep(pushXStart, pushXEnd, timer/timeMove);	
				transform.position = pos;
			} else {
				PushMoveInDone();
			}

		} else if (phase == "MOVE OUT PUSH") {
			
			timer += Time.deltaTime;
			if (timer <= timeMove){
				Vector3 pos = transform.position;
				pos.x = Mathf.SmoothStep(pushXEnd, pushXStart, timer/timeMove);	
				transform.position = pos;
			} else {
				PushMoveOutDone();
			}

		} else if (phase == "KICK IN") {
	
		} else if (phase == "KICK OUT") { 
			
		} else if (phase == "PUSH IN") { 
			
		} else if (phase == "PUSH OUT") { 
			
		} else if (phase == string.Empty) {
			
			Debug.LogWarning("WARNING: empty HandPoke phase string");	
		} else {
			
			Debug.Log("ERROR: HandPoke bad phase");
		}
	}
	
	public virtual void AIMatchPushAfterSeconds (float delay)
	{
		// The hand is activated even when the match phase is not AI SHOT; in that case no push is
		// armed and the phase stays unchanged.
		Activate();
		timeDelay = delay;
		if (Game.MATCH.phase == "AI SHOT") {
			Debug.Log ("AIMatchPushAfterSeconds");
			timer = 0;
			phase = "PRE PUSH";
		}
	}
	
	public virtual void AIMatchKickAfterSeconds (float delay)
	{
		Activate();
		Debug.Log ("AIMatchKickAfterSeconds");
		transform.position = kickOutPos;
		transform.localEulerAngles = kickEulerAngles;
		timeDelay = delay;
		timer = 0;
		phase = "PRE KICK";
	}
	
	public virtual void PushMoveIn ()
	{	
		Activate();
		// The target is taken from the ball when the push begins: a ball at x 1 with a pushXOffset
		// of -2 gives a pushXEnd of -1.
		pushZ = Game.BALL.transform.position.z + pushZOffset;
		pushXEnd = Game.BALL.transform.position.x + pushXOffset;
		transform.position = new Vector3(pushXStart, pushY, pushZ);
		transform.localEulerAngles = pushEulerAngles;
		timer = 0;
		phase = "MOVE IN PUSH";
	}

	public virtual void PushMoveInDone ()
	{
		transform.position = new Vector3(pushXEnd, pushY, pushZ);
		transform.localEulerAngles = pushEulerAngles;
		phase = "PUSH IN";
		// If the match left AI SHOT during the move, the hand just retreats; otherwise it shoots
		// and stays at PUSH IN until PushMoveOut is called.
		if (Game.MATCH.phase != "AI SHOT") {
			PushMoveOut();	
		} else {
			Game.BALL.ShootAI();
			Game.MATCH.Shoot();
		}
	}

	public virtual void PushMoveOut ()
	{
		transform.position = new Vector3(pushXEnd, pushY, pushZ);
		transform.localEulerAngles = pushEulerAngles;
		timer = 0;
		phase = "MOVE OUT PUSH";
	}

	public virtual void PushMoveOutDone ()
	{
		transform.position = new Vector3(pushXStart, pushY, pushZ);
		transform.localEulerAngles = pushEulerAngles;
		phase = "PUSH OUT";
		Deactivate();
	}

	public virtual void KickMoveIn ()
	{
		Debug.Log ("KickMoveIn");
		Activate();
		transform.position = kickOutPos;
		transform.localEulerAngles = kickEulerAngles;
		timer = 0;
		phase = "MOVE IN KICK";
	}

	public virtual void KickMoveInDone ()
	{
		Debug.Log ("KickMoveInDone");
		transform.position = kickInPos;
		transform.localEulerAngles = kickEulerAngles;
		phase = "KICK IN";			
		// The hand stays at KICK IN after kicking; KickMoveOut must be called to move it back.
		Game.KICKBALL.KickAI();
		Game.GAME.Kick();
	}
	
	public virtual void KickMoveOut ()
	{
		Debug.Log ("KickMoveOut");
		transform.position = kickInPos;
		transform.localEulerAngles = kickEulerAngles;
		timer = 0;
		phase = "MOVE OUT KICK";
	}

	public virtual void KickMoveOutDone ()
	{
		Debug.Log ("KickMoveOutDone");
		transform.position = kickOutPos;
		transform.localEulerAngles = kickEulerAngles;	
		phase = "KICK OUT";
		// Deactivation stops Update, so the phase stays KICK OUT until the next
		// AIMatchKickAfterSeconds.
		Deactivate();
	}

	
	public virtual void Activate (){
		gameObject.SetActiveRecursively(true);	
	}
	
	public virtual void Deactivate (){
		gameObject.SetActiveRecursively(false);		
	}
}
