/*
 * Runs a ball through a string state machine held in phase: PREP, READY, SHOOTING, KICKING, FADING
 * IN and FADING OUT. Shoot, Kick and their AI versions set the global gravity, apply one force to
 * the rigidbody and switch phase 0.1 s later through Invoke. Update then checks the ball's
 * position, speed and timer each frame and reports the result to Game.MATCH.EndShot or
 * Game.GAME.EndKick. The reset and setup methods zero the motion and move the ball, and fades
 * change the material alpha. OnLaunch must run before Shoot or Kick, because it sets the
 * rigidbody's sleep and spin limits.
 */
using System;

using UnityEngine;

using UnityScript.Lang;



[Serializable]
public class Ball : MonoBehaviour
{
	private GameObject gameController;

	private GameObject fieldGoalTriggerBlue;

	private GameObject fieldGoalTriggerRed;

	/// <summary>
	/// One timer serves two purposes: it measures a kick's flight time and a fade's progress.
	/// Shoot, Kick, KickAI, FadeIn and FadeOut set it back to 0.
	/// </summary>
	private float timer;

	public float timeKickLifespan;

	/// <summary>
	/// Length of a fade in seconds, and also the divisor in timer / timeFade; a value of 0 makes a
	/// fade finish on its first frame.
	/// </summary>
	public float timeFade;

	public float forceFactorAI;

	public float forceAIDeviance;

	public float kickForceAIFactorZ;

	public float kickForceAIZDeviance;

	public float kickForceAIXMax;

	public float kickForceAIXMin;

	/// <summary>
	/// Scales the swipe velocity in Shoot and Kick, and the fixed upward kick force in KickAI.
	/// </summary>
	public float forceFactor;

	/// <summary>
	/// Update compares this string exactly, so a misspelled phase gets the "bad ball phase" log and
	/// the ball does nothing.
	/// </summary>
	public string phase;

	public bool visible;

	/// <summary>
	/// The shot checks use this point's position instead of the ball's own, and so does the upper
	/// edge of the goal-gap test.
	/// </summary>
	public GameObject altPivotPoint;

	private BoxCollider boxCollider;

	public GameObject shadow;

	private Vector3 force;

	private Vector3 torque;

	private Vector3 centerTablePosition;

	private Vector3 touchbackBottomPosition;

	private Vector3 touchbackTopPosition;

	private Vector3 onTableEulerRotation;

	private Vector3 blueKickPosition;

	private Vector3 blueKickEulerAngles;

	private Vector3 redKickPosition;

	private Vector3 redKickEulerAngles;

	/// <summary>
	/// Half-width of the field along z; the ball is out once |z| passes 7.5.
	/// </summary>
	private float zBound;

	/// <summary>
	/// A ball that stops with |x| beyond 8.85 is in an end zone.
	/// </summary>
	private float xEndZone;

	private float xBound;

	/// <summary>
	/// A kick is judged at the goal once |x| passes 12.5, which is just outside the shot bound of
	/// 12.
	/// </summary>
	private float xBoundKick;

	/// <summary>
	/// Half the width of the goal opening, measured on each side of the goal hands' z.
	/// </summary>
	private float halfGap;

	/// <summary>
	/// Nothing in this class assigns this field, so it stays 0: a shot is judged only at zero
	/// speed, and a kick at zero speed is a miss.
	/// </summary>
	private float speedFloor;

	private float torqueMax;

	/// <summary>
	/// Physics.gravity is global, so each launch method sets it again: a kick uses the stronger -40
	/// pull and a push uses normal Earth gravity.
	/// </summary>
	private Vector3 gravityKick;

	private Vector3 gravityPush;

	public Ball()
	{
		centerTablePosition = new Vector3(0f, 0.4f, 0f);
		touchbackBottomPosition = new Vector3(-7.5f, 0.4f, 0f);
		touchbackTopPosition = new Vector3(7.5f, 0.4f, 0f);
		onTableEulerRotation = new Vector3(90f, 0f, 0f);
		blueKickPosition = new Vector3(-8.5f, 1.15f, 0.3f);
		blueKickEulerAngles = new Vector3(0f, 270f, 135f);
		redKickPosition = new Vector3(8.5f, 1.15f, -0.3f);
		redKickEulerAngles = new Vector3(0f, 90f, 135f);
		zBound = 7.5f;
		xEndZone = 8.85f;
		xBound = 12f;
		xBoundKick = 12.5f;
		halfGap = 1.15f;
		torqueMax = 4f;
		gravityKick = new Vector3(0f, -40f, 0f);
		gravityPush = new Vector3(0f, -9.81f, 0f);
	}

	/// <summary>
	/// The sleep thresholds of 1 let the body come to rest sooner, which feeds the zero-speed check
	/// in Update, and the angular limit of 20 caps spin.
	/// </summary>
	public virtual void OnLaunch()
	{
		gameController = GameObject.Find("_GameController");
		boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		fieldGoalTriggerBlue = Game.LIBRARY.fieldGoalTriggerBlue;
		fieldGoalTriggerRed = Game.LIBRARY.fieldGoalTriggerRed;
		rigidbody.sleepVelocity = 1f;
		rigidbody.sleepAngularVelocity = 1f;
		rigidbody.maxAngularVelocity = 20f;
		phase = "PREP";
	}

	public virtual void Update()
	{
		if (Game.PAUSED)
		{
			return;
		}
		if (phase == "SHOOTING")
		{
			if (Game.MATCH.phase == "SHOOTING")
			{
				// Out of bounds is checked first. For example, z = 8 ends the shot even while the
				// ball is still moving.
				if (!(Mathf.Abs(altPivotPoint.transform.position.z) <= zBound) || !(Mathf.Abs(altPivotPoint.transform.position.x) <= xBound))
				{
					Game.MATCH.EndShot("outOfBounds");
				}
				else
				{
					if (rigidbody.velocity.magnitude <= speedFloor)
					{
						// Example for player 1: a ball that stops at x = 9.2 scores a touchdown,
						// at x = -9.2 it is a touchback, and at x = 5 the result is noTouchDown.
						// Player 2 uses the opposite sides.
						if (!(Mathf.Abs(altPivotPoint.transform.position.x) <= xEndZone))
						{
							if (Game.MATCH.currentPlayer.playerNumber == 1)
							{
								if (!(rigidbody.position.x <= 0f))
								{
									Game.MATCH.EndShot("touchDown");
								}
								else
								{
									if (!(rigidbody.position.x >= 0f))
									{
										Game.MATCH.EndShot("touchBack");
									}
								}
							}
							else
							{
								if (Game.MATCH.currentPlayer.playerNumber == 2)
								{
									if (!(rigidbody.position.x >= 0f))
									{
										Game.MATCH.EndShot("touchDown");
									}
									else
									{
										if (!(rigidbody.position.x <= 0f))
										{
											Game.MATCH.EndShot("touchBack");
										}
									}
								}
							}
						}
						else
						{
							// In debug mode, every shot that stops outside the end zones counts as
							// a touchdown.
							if (!Game.DEBUG)
							{
								Game.MATCH.EndShot("noTouchDown");
							}
							else
							{
								Game.MATCH.EndShot("touchDown");
							}
						}
					}
				}
			}
			return;
		}
		if (phase == "KICKING")
		{
			timer += Time.deltaTime;
			// A kick is judged only when it passes x = ±12.5. If neither goal-hands object is
			// active, nothing happens at that point.
			if (!(Mathf.Abs(transform.position.x) <= xBoundKick))
			{
				if (Game.HANDS_GOAL_BLUE_OBJ.active)
				{
					if (!(transform.position.x <= 0f))
					{
						Game.GAME.EndKick("miss");
					}
					else
					{
						// A field goal needs the pivot below goalZ + 1.15 and the ball above goalZ
						// - 1.15. For example, with goal z = 0.5 the opening runs from -0.65 to
						// 1.65.
						if (!(altPivotPoint.transform.position.z >= Game.HANDS_GOAL_BLUE.transform.position.z + halfGap))
						{
							if (!(transform.position.z <= Game.HANDS_GOAL_BLUE.transform.position.z - halfGap))
							{
								Game.GAME.EndKick("fieldGoal");
								return;
							}
						}
						Game.GAME.EndKick("miss");
					}
				}
				else
				{
					if (Game.HANDS_GOAL_RED_OBJ.active)
					{
						if (!(transform.position.x >= 0f))
						{
							Game.GAME.EndKick("miss");
						}
						else
						{
							if (!(altPivotPoint.transform.position.z >= Game.HANDS_GOAL_RED.transform.position.z + halfGap))
							{
								if (!(transform.position.z <= Game.HANDS_GOAL_RED.transform.position.z - halfGap))
								{
									Game.GAME.EndKick("fieldGoal");
									return;
								}
							}
							Game.GAME.EndKick("miss");
						}
					}
				}
			}
			else
			{
				// While the kick is still in flight, it is a miss if it leaves the field on z,
				// stops, or flies longer than timeKickLifespan.
				if (!(Mathf.Abs(transform.position.z) <= zBound))
				{
					Game.GAME.EndKick("miss");
				}
				else
				{
					if (!(rigidbody.velocity.magnitude > speedFloor))
					{
						Game.GAME.EndKick("miss");
					}
					else
					{
						if (!(timer <= timeKickLifespan))
						{
							Game.GAME.EndKick("miss");
						}
					}
				}
			}
		}
		else
		{
			if (phase == "FADING IN")
			{
				timer += Time.deltaTime;
				if (!(timer <= timeFade))
				{
					FadeInDone();
				}
				else
				{
					// SmoothStep eases the alpha. With timeFade = 2 and timer = 0.5, t = 0.25
					// gives an alpha of 0.156, and timer = 1 gives 0.5.
					float newA = Mathf.SmoothStep(0f, 1f, timer / timeFade);
					Color newColor = renderer.material.color;
					newColor.a = newA;
					renderer.material.color = newColor;
				}
			}
			else
			{
				if (phase == "FADING OUT")
				{
					timer += Time.deltaTime;
					if (!(timer <= timeFade))
					{
						FadeOutDone();
					}
					else
					{
						float newA = Mathf.SmoothStep(1f, 0f, timer / timeFade);
						Color newColor = renderer.material.color;
						newColor.a = newA;
						renderer.material.color = newColor;
					}
				}
				else
				{
					// PREP and READY are idle phases, so any other phase string is logged.
					if (phase != "PREP")
					{
						if (phase != "READY")
						{
							if (phase == string.Empty)
							{
								Debug.LogWarning("WARNING: empty ball phase string");
							}
							else
							{
								Debug.Log("ERROR: bad ball phase");
							}
						}
					}
				}
			}
		}
	}

	public virtual void Shoot(Vector3 lastPoint, Vector3 strikePoint, float lastTime, float strikeTime)
	{
		timer = 0;
		Physics.gravity = gravityPush;
		float timeDelta = strikeTime - lastTime;
		// The swipe speed is distance over time. For example, moving 0.5 in x over 0.05 s gives
		// xMove = 10. Equal times give infinite or NaN components.
		float xMove = (strikePoint.x - lastPoint.x) / timeDelta;
		float zMove = (strikePoint.z - lastPoint.z) / timeDelta;
		force = new Vector3(xMove, 0f, zMove) * forceFactor;
		// Dividing by timeScale makes the push stronger when time is slowed. Applying the force at
		// strikePoint instead of the centre also adds spin.
		rigidbody.AddForceAtPosition(force * 1 / Time.timeScale, strikePoint);
		// The delay lets physics move the ball first. If phase were set at once, a ball still at
		// rest would meet the zero-speed check and end the shot.
		Invoke("PhaseToShooting", 0.1f);
	}

	public virtual void PhaseToShooting()
	{
		phase = "SHOOTING";
	}

	public virtual void ShootAI()
	{
		Debug.Log("Computer shoots!");
		Physics.gravity = gravityPush;
		float forceX = Game.BALL.transform.position.x + 9;
		// The shot grows with the square root of the distance from x = -9, and the sign makes it
		// push toward -x. At x = 0 the force is -3 × forceFactorAI. A ball below x = -9 gives NaN.
		float shotForce = forceFactorAI * Mathf.Sqrt(forceX) * (-1);
		rigidbody.AddForce(shotForce + UnityEngine.Random.Range(0 - forceAIDeviance, forceAIDeviance), 0, UnityEngine.Random.Range(-25f, 25f));
		Invoke("PhaseToShootingAI", 0.1f);
	}

	public virtual void PhaseToShootingAI()
	{
		phase = "SHOOTING";
		Game.HAND_POKE_AI.PushMoveOut();
	}

	public virtual void Kick(Vector3 lastPoint, Vector3 strikePoint, float lastTime, float strikeTime)
	{
		timer = 0;
		Physics.gravity = gravityKick;
		float xMove;
		float zMove;
		float upMove = 550f;
		float timeDelta = strikeTime - lastTime;
		// x speed is divided by 1.5 and z speed by 3.5, so sideways swipes steer less. The lift is
		// fixed at 550 and scaled by forceFactor.
		xMove = (strikePoint.x - lastPoint.x) / (1.5f * timeDelta);
		zMove = (strikePoint.z - lastPoint.z) / (3.5f * timeDelta);
		force = new Vector3(xMove, upMove, zMove) * forceFactor;
		rigidbody.AddForce(force * 1 / Time.timeScale);
		// The same random value goes on all three axes, so the tumble is always about a diagonal
		// axis.
		float magT = UnityEngine.Random.Range(0 - torqueMax, torqueMax);
		rigidbody.AddTorque(magT, magT, magT);
		Invoke("PhaseToKicking", 0.1f);
	}

	public virtual void PhaseToKicking()
	{
		phase = "KICKING";
	}

	public virtual void KickAI()
	{
		timer = 0;
		Physics.gravity = gravityKick;
		float xMove;
		float zMove;
		// In debug mode the computer kicks toward +x at the red goal; otherwise it kicks toward -x
		// at the blue goal. The z aim is scaled by that goal's z position.
		if (Game.DEBUG)
		{
			xMove = UnityEngine.Random.Range(kickForceAIXMax, kickForceAIXMin);
			zMove = (kickForceAIFactorZ + UnityEngine.Random.Range(0 - kickForceAIZDeviance, kickForceAIZDeviance)) * Game.HANDS_GOAL_RED.transform.position.z;
		}
		else
		{
			xMove = UnityEngine.Random.Range(0 - kickForceAIXMax, 0 - kickForceAIXMin);
			zMove = (kickForceAIFactorZ + UnityEngine.Random.Range(0 - kickForceAIZDeviance, kickForceAIZDeviance)) * Game.HANDS_GOAL_BLUE.transform.position.z;
		}
		rigidbody.AddForce(xMove, 550f * forceFactor, zMove);
		float magT = UnityEngine.Random.Range(0 - torqueMax, torqueMax);
		rigidbody.AddTorque(magT, magT, magT);
		Invoke("PhaseToKickingAI", 0.1f);
	}

	public virtual void PhaseToKickingAI()
	{
		phase = "KICKING";
		if (!Game.DEBUG)
		{
			Game.HAND_POKE_AI.SendMessage("KickMoveOut");
		}
	}

	public virtual void ResetBallInPlace()
	{
		// Motion is cleared but the position is kept, so the ball waits in PREP at the spot where
		// it stopped.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		phase = "PREP";
	}

	public virtual void ResetBallCenterTable()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = centerTablePosition;
		transform.localEulerAngles = onTableEulerRotation;
		phase = "PREP";
	}

	public virtual void ResetBallBottomTouchback()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = touchbackBottomPosition;
		transform.localEulerAngles = onTableEulerRotation;
		phase = "PREP";
	}

	public virtual void ResetBallTopTouchback()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = touchbackTopPosition;
		transform.localEulerAngles = onTableEulerRotation;
		phase = "PREP";
	}

	/// <summary>
	/// After the ball is placed, the fade-in ends in READY, which is the phase the kick waits in.
	/// </summary>
	public virtual void SetupKickBlue()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = blueKickPosition;
		transform.localEulerAngles = blueKickEulerAngles;
		FadeIn();
	}

	public virtual void SetupKickRed()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = redKickPosition;
		transform.localEulerAngles = redKickEulerAngles;
		FadeIn();
	}

	public virtual void EndKick()
	{
		FadeOut();
	}

	public virtual void FadeIn()
	{
		// Activate has to come first, because FadeOutDone deactivates the object and an inactive
		// object gets no Update calls to run the fade.
		Activate();
		timer = 0;
		Hide();
		phase = "FADING IN";
	}

	public virtual void FadeOut()
	{
		Activate();
		timer = 0;
		Show();
		phase = "FADING OUT";
	}

	public virtual void FadeInDone()
	{
		Show();
		phase = "READY";
	}

	public virtual void FadeOutDone()
	{
		Hide();
		Deactivate();
		phase = "PREP";
	}

	public virtual void Show()
	{
		// renderer.material gives this object its own material copy, so changing the alpha affects
		// only this ball. The visible flag tracks the alpha.
		float newA = 1;
		Color newColor = renderer.material.color;
		newColor.a = newA;
		renderer.material.color = newColor;
		visible = true;
	}

	public virtual void Hide()
	{
		float newA = 0;
		Color newColor = renderer.material.color;
		newColor.a = newA;
		renderer.material.color = newColor;
		visible = false;
	}

	public virtual void Activate()
	{
		gameObject.SetActiveRecursively(true);
	}

	public virtual void Deactivate()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void LogAngularVelocity()
	{
		Debug.Log("Angular velocity direction: " + rigidbody.angularVelocity);
	}

	public virtual void MeasureSpeed()
	{
		// 2.2369363 converts metres per second to miles per hour, so a speed of 10 logs about
		// 22.4.
		Debug.Log("Shot speed: " + rigidbody.velocity.magnitude * 2.2369363f + " miles/hour");
	}

	public virtual void Main()
	{
	}
}
