/*
 * Raises and slides a goal-hands object using a string phase and a shared timer. ResetHands puts
 * it at z 0 and hidden height, sets phase "PREP" and deactivates it. SetupKick then activates it
 * and picks a random z in ±zLimit. From "PREP" it starts a rise ("MOVE UP"); from "READY" it
 * slides from its current z ("MOVE SIDEWAYS"). Update eases the move with SmoothStep until the
 * timer passes timeMove, then MoveDone sets "READY".
 */
using System;
using UnityEngine;


[Serializable] public class HandsGoal : MonoBehaviour
{
	private float zLimit;
	private float yHidden;
	private float yVisible;

	private float zOrigin;
	private float zDestination;

	public string phase;
	private float timer;
	public float timeMove;

	public bool visible;
	

	/// <summary>
	/// Fixed bounds: Random.Range on floats includes both ends, so zLimit 6 gives z in [-6, 6].
	/// </summary>
	public HandsGoal ()
	{
		zLimit  = 6.0f;
		yHidden = -3.0f;
		yVisible = 0.3f;
	}

	public virtual void  OnLaunch ()
	{
		timer = 0;
	}

	public virtual void  Update ()
	{
		switch (phase)
		{
		case "MOVE UP":
			timer += Time.deltaTime;
			// If timeMove is 0, the first frame's positive deltaTime already exceeds it, so
			// MoveDone runs with no visible motion.
			if (timer <= timeMove)
			{
				// Example: timer 0.5 with timeMove 1 gives fraction 0.5, and SmoothStep(-3, 0.3,
				// 0.5) = -1.35.
				float tempY = Mathf.SmoothStep(yHidden, yVisible, timer / timeMove);
				Vector3 temp = transform.position;
				temp.y = tempY;
				transform.position = temp;
			}
			else
				MoveDone();
			break;
		
		case "MOVE SIDEWAYS":
			timer += Time.deltaTime;
			if (timer <= timeMove)
			{
				
				float tempZ = Mathf.SmoothStep(zOrigin, zDestination, timer / timeMove);
				Vector3 temp = transform.position;
				temp.z = tempZ;
				transform.position = temp;
			}
			else
				MoveDone();
			break;
		
		case "PREP":
			break;
		
		case "READY":
			break;
		
		// An empty phase only warns and leaves the object where it is.
		case "":
			Debug.LogWarning("WARNING: empty HandsGoal phase string");
			break;
		
		default:
			print ("ERROR: HandsGoal bad phase");
			break;
		}
	}

	public virtual void SetupKick()
	{
		Activate();
		timer = 0;
		
		// Any other phase still activates the object and zeroes the timer but starts no move.
		if (phase == "PREP")
		{
			float tempZ = UnityEngine.Random.Range(-zLimit, zLimit);
			Vector3 temp = transform.position;
			temp.z = tempZ;
			transform.position = temp;
			phase = "MOVE UP";
		}
		else if (phase == "READY")
		{
			zOrigin = transform.position.z;
			zDestination = UnityEngine.Random.Range(-zLimit, zLimit);
			phase = "MOVE SIDEWAYS";
		}
	}

	public virtual void MoveDone()
	{
		phase = "READY";
	}

	public virtual void ResetHands()
	{
		// z position
		float tempZ = 0f;
		Vector3 tempZvect = transform.position;
		tempZvect.z = tempZ;
		transform.position = tempZvect;

		// y position
		float tempY = yHidden;
		Vector3 tempYvect = transform.position;
		tempYvect.y = tempY;
		transform.position = tempYvect;

		phase = "PREP";
		Deactivate();
	}

	public virtual void Activate()
	{
		gameObject.SetActiveRecursively(true);
	}

	public virtual void Deactivate()
	{
		gameObject.SetActiveRecursively(false);
	}
}
