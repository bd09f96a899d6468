/*
 * Turns a single press-and-release on screen into a shot or a kick. Update records the press point
 * and time. On release it measures the swipe, and if the swipe is long enough it sets wait and
 * schedules MatchShoot, MatchKick or KickKick about 0.1 s later through Invoke. Those callbacks
 * pass the stored points and times on to the ball objects and tell the match or game, then zero
 * the points so the next swipe needs a fresh press. Match shots raycast into the scene to get
 * world points, while kicks remap raw screen coordinates; touch is read on Android and iPhone, the
 * mouse elsewhere.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameInput : MonoBehaviour
{
	/// <summary>
	/// Copied to Time.timeScale in Awake and by SetTimeScale; 1 is normal speed.
	/// </summary>
	public float timeScale = 1;
	
	public Touch touch;
	
	public LineRenderer linePen;
	public LineRenderer lastLine;
	
	public bool callingAd = false;
	
	private bool wait = false;
	
	/// <summary>
	/// Press position for the current swipe; Vector3.zero means no press has been recorded, and a
	/// release seen while it is zero is ignored.
	/// </summary>
	private Vector3 lastPoint = Vector3.zero;
	private Vector3 strikePoint = Vector3.zero;
    private float lastTime;
    private float strikeTime;
	private float swipeDistance = 0;
	
	public float minimumSwipeDistance;
	public float minimumSwipeDistanceKick;
	
	private Ray ray;
	private RaycastHit hit;
	private int layerMask;
	
	private Ball ballHit;
	
	private float splitLineY = 180;
	
	public virtual void Awake ()
	{
		Time.timeScale = timeScale;
		// The physics step is scaled together with the time scale, so the number of physics steps
		// per real second stays the same when time is slowed or sped up.
		Time.fixedDeltaTime = 0.016666668f * Time.timeScale;
	}
	
	public virtual void Start ()
	{
		lastPoint = Vector3.zero;
		strikePoint = Vector3.zero;
		swipeDistance = 0;
	}
	
	public virtual void SetTimeScale (float myTimeScale){
		timeScale = myTimeScale;
		Time.timeScale = myTimeScale;
		// Example: myTimeScale 0.5 gives a fixedDeltaTime of 0.005.
		Time.fixedDeltaTime = 0.01f * myTimeScale;
	}
	
	public virtual void IgnoreCollisionsBottomTableAd ()
	{
		// The collision is turned off only in the FREE version and only when both the ball and the
		// ad object are active, so the ad at the blue end zone does not deflect the paper
		// football.
		if (Game.VERSION == "FREE" && Game.LIBRARY.paperFootball.active && Game.LIBRARY.blueEndZoneAd.active)
			Physics.IgnoreCollision (Game.LIBRARY.paperFootball.collider, Game.LIBRARY.blueEndZoneAd.collider);
	}
	
	public virtual void IgnoreCollisionsTopTableAd ()
	{		
		if (Game.VERSION == "FREE" && Game.LIBRARY.paperFootball.active && Game.LIBRARY.redEndZoneAd.active)
			Physics.IgnoreCollision (Game.LIBRARY.paperFootball.collider, Game.LIBRARY.redEndZoneAd.collider);
	}
	
	public virtual void FixedUpdate ()
	{
		if (Game.PAUSED) {
			return;
		}
	}
	
	public virtual void Update ()
	{
		if (Game.PAUSED) {
			return;
		}
		
		// Set when a swipe is accepted and cleared by the invoked callback, so no second swipe is
		// read during the 0.1 s delay.
		if (wait) {
			return;
		}

		if (Game.MODE == "MATCH") {
			if (Game.MATCH.phase == "AWAIT SHOT")
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.touches.Length < 1) {
					return;
				}
				// Only the last touch in the array is read; any others are ignored.
				touch = Input.touches [Input.touches.Length - 1];
				// Stationary also counts as a press, so holding a finger still keeps moving the
				// start point and time to where it rests; Moved frames change nothing.
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) 
				{			
					ray = Camera.main.ScreenPointToRay (touch.position);
		            // The ray reaches at most 100 units; a press that hits nothing leaves the
		            // previous start point in place.
		            if (Physics.Raycast(ray, out hit, 100)) {
						lastPoint = hit.point;
						lastTime = Time.time;
					}
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					ray = Camera.main.ScreenPointToRay (touch.position);
		            if (Physics.Raycast(ray, out hit, 100)) {
						// A release with no recorded press, as after CancelTouch or a finished
						// shot, is dropped.
						if (lastPoint == Vector3.zero) 				
							return;
						strikePoint = hit.point;
						strikeTime = Time.time;
						swipeDistance = Vector3.Distance(lastPoint, strikePoint);
						Debug.Log(swipeDistance);
						// Short swipes are ignored but lastPoint is kept, so a later release can
						// still measure from the same press.
						if (swipeDistance < minimumSwipeDistance)
							return;
		                wait = true;
		                Invoke("MatchShoot", 0.1f);
					}
				}
			} else {
				if (Input.GetMouseButtonDown(0)) {
				    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				    if (Physics.Raycast(ray, out hit, 100)) {
						lastPoint = hit.point;
						lastTime = Time.time;
					}
				} else if (Input.GetMouseButtonUp(0)) {
				    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				    if (Physics.Raycast(ray, out hit, 100)) {
						if (lastPoint == Vector3.zero) 
							return;
						strikePoint = hit.point;
						strikeTime = Time.time;
						swipeDistance = Vector3.Distance(lastPoint, strikePoint);
						if (swipeDistance < minimumSwipeDistance)
							return;
		                wait = true;
		                Invoke("MatchShoot", 0.1f);
					} 
				} 
			}
			
			// Runs in the same frame as the shot block, but the match phase can hold only one of
			// the two values at a time; kicks also need the kicking ball and the hand to report
			// READY.
			if (Game.MATCH.phase == "AWAIT KICK")
			if (Game.KICKBALL.phase == "READY")
			if (Game.HAND_POKE.phase == "READY")
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.touches.Length < 1) {
					return;
				}
				touch = Input.touches [Input.touches.Length - 1];
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {			
					// Kick swipes skip raycasting: screen y becomes world x, and screen x,
					// negated, becomes z. Pressing at (100, 200) and releasing at (100, 500) gives
					// (200, 0, -100) and (500, 0, -100), a distance of 300, which is compared with
					// minimumSwipeDistanceKick.
					lastPoint = new Vector3(touch.position.y, 0, -touch.position.x);
					lastTime = Time.time;
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					if (lastPoint == Vector3.zero) 				
						return;
					strikePoint = new Vector3(touch.position.y, 0, -touch.position.x);
					strikeTime = Time.time;
					swipeDistance = Vector3.Distance(lastPoint, strikePoint);
					Debug.Log(swipeDistance);
					if (swipeDistance < minimumSwipeDistanceKick)
						return;
	                wait = true;
	                Invoke("MatchKick", 0.1f);
				}
			} else {
				if (Input.GetMouseButtonDown(0)) {
					Debug.Log("Click down");
					lastPoint = new Vector3(Input.mousePosition.y, 0, -Input.mousePosition.x);
					lastTime = Time.time;
				} else if (Input.GetMouseButtonUp(0)) {
					Debug.Log("Click up");
					if (lastPoint == Vector3.zero) 
						return;
					strikePoint = new Vector3(Input.mousePosition.y, 0, -Input.mousePosition.x);
					strikeTime = Time.time;
					swipeDistance = Vector3.Distance(lastPoint, strikePoint);
					Debug.Log(swipeDistance);
					if (swipeDistance < minimumSwipeDistanceKick)
						return;
	                wait = true;
	                Invoke("MatchKick", 0.1f);
				} 
			}
		} else
		if (Game.MODE == "KICK")
		if (Game.KICKBALL.phase == "READY")
		if (Game.HAND_POKE.phase == "READY")
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// Kick mode uses the same screen remapping as a match kick but schedules KickKick.
			if (Input.touches.Length < 1) {
				return;
			}
			touch = Input.touches [Input.touches.Length - 1];
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {			
				lastPoint = new Vector3(touch.position.y, 0, -touch.position.x);
        		lastTime = Time.time;
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if (lastPoint == Vector3.zero) 				
					return;
				strikePoint = new Vector3(touch.position.y, 0, -touch.position.x);
				strikeTime = Time.time;
				swipeDistance = Vector3.Distance(lastPoint, strikePoint);
				Debug.Log(swipeDistance);
				if (swipeDistance < minimumSwipeDistanceKick)
					return;
                wait = true;
                Invoke("KickKick", 0.1f);
			}
		} else {
			if (Input.GetMouseButtonDown(0)) {
				Debug.Log("Click down");
				lastPoint = new Vector3(Input.mousePosition.y, 0, -Input.mousePosition.x);
				lastTime = Time.time;
			} else if (Input.GetMouseButtonUp(0)) {
				Debug.Log("Click up");
				if (lastPoint == Vector3.zero) 
					return;
				strikePoint = new Vector3(Input.mousePosition.y, 0, -Input.mousePosition.x);
				strikeTime = Time.time;
				swipeDistance = Vector3.Distance(lastPoint, strikePoint);
				Debug.Log(swipeDistance);
				if (swipeDistance < minimumSwipeDistanceKick)
					return;
                wait = true;
                Invoke("KickKick", 0.1f);
			} 
		}
	}

	public virtual void MatchShoot ()
	{
		// Cleared first so that input resumes even when the shot is cancelled below; a cancelled
		// shot keeps its points.
		wait = false;
		if (callingAd || Game.PAUSED) {
			return;
		}	
		if (Game.DEBUG)
			DrawLine (lastPoint, strikePoint);
		// The ball is given the swipe first, then the match is notified.
		Game.BALL.Shoot (lastPoint, strikePoint, lastTime, strikeTime);
		Game.MATCH.Shoot ();
		// Zeroing the start point makes any release ignored until a new press.
		lastPoint = Vector3.zero;
		strikePoint = Vector3.zero;
		swipeDistance = 0;
	}
	
	public virtual void MatchKick (){
		wait = false;
		
		if (callingAd || Game.PAUSED) {
			return;
		}
		
		// The red-goal hands take the swipe as drawn; for the blue side both points are negated,
		// mirroring the direction. If neither is active, no ball is kicked but the match is still
		// told.
		if (Game.HANDS_GOAL_RED_OBJ.active) {
			Game.KICKBALL.Kick (lastPoint, strikePoint, lastTime, strikeTime);
		} else if (Game.HANDS_GOAL_BLUE_OBJ.active) {
			Game.KICKBALL.Kick (-lastPoint, -strikePoint, lastTime, strikeTime); 
		}
		
		Game.MATCH.Kick ();
		lastPoint = Vector3.zero;
		strikePoint = Vector3.zero;
		swipeDistance = 0;
	}
	
	public virtual void KickKick (){
		wait = false;
		
		if (callingAd || Game.PAUSED) {
			return;
		}
		
		if (Game.HANDS_GOAL_RED_OBJ.active) {
			Game.KICKBALL.Kick (lastPoint, strikePoint, lastTime, strikeTime);
		} else if (Game.HANDS_GOAL_BLUE_OBJ.active) {
			Game.KICKBALL.Kick (-lastPoint, -strikePoint, lastTime, strikeTime); 
		}
		
		// Same as MatchKick, except that the game object is notified instead of the match.
		Game.GAME.Kick ();
		lastPoint = Vector3.zero;
		strikePoint = Vector3.zero;
		swipeDistance = 0;
	}

	//fixes issue where touch cancels with pause/ads
	public virtual void CancelTouch ()
	{
		// Only the start point is cleared, so a release that arrives after a pause or ad
		// interruption is discarded.
		lastPoint = Vector3.zero;
	}
	
	public virtual void SetCallingAd (bool myBool)
	{
		callingAd = myBool;
	}
	
	public virtual void DrawLine (Vector3 pointA, Vector3 pointB)
	{
		// Each call clones linePen, so repeated debug shots leave one line each; lastLine tracks
		// only the newest.
		lastLine = (LineRenderer) UnityEngine.Object.Instantiate(linePen);
		lastLine.SetPosition(0, pointA);
		lastLine.SetPosition(1, pointB);	
	}
	
	public virtual void EraseLine ()
	{
		// Destroys only the most recent line.
		if (lastLine)
			Destroy (lastLine.gameObject);
	}
}
