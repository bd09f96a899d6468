/*
 * Moves a camera through phases named by the string in phase. Update advances a shared timer each
 * frame and acts on whichever phase is current. The SetPhaseTo methods are the entry points: each
 * resets timer and stops any playing clip, then either snaps the camera to a stored pose or starts
 * a named clip. In the circle phase the camera orbits its parent's origin. In the clip-driven
 * transitions Update waits out the clip's length, then messages Game.CAMERAS.flyCam and schedules
 * a call on Game.GAME 0.1 seconds later. The kick-mode intro eases the camera from its current
 * pose to the blue goal pose.
 */
using System;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(Camera))]
public class Motion : MonoBehaviour
{
    public  string phase;
    /// <summary>
    /// Seconds since the current phase began; every SetPhaseTo method and OnLaunch set it back to
    /// 0, and the circle phase wraps it.
    /// </summary>
    private  float timer;
    /// <summary>
    /// Length in seconds of the eased kick-mode intro move; Update divides timer by it to get the
    /// easing fraction.
    /// </summary>
    public  float timeKickModeIntro;
    public  float timeCircleLoop;
    public  float radiusCircle;
    /// <summary>
    /// Orbit angle in radians, from 0 up to just under 2π, derived from timer each frame.
    /// </summary>
    private  float theta;
    public  Vector3 circleStartPosition;
    public  Vector3 circleStartEulerAngles;
    public  Vector3 matchPlayPosition;
    public  Vector3 matchPlayEulerAngles;
    public  Vector3 fieldGoalBluePosition;
    public  Vector3 fieldGoalBlueEulerAngles;
    public  Vector3 fieldGoalRedPosition;
    public  Vector3 fieldGoalRedEulerAngles;
    /// <summary>
    /// World pose captured when the kick-mode intro starts; it is the fixed start point that the
    /// easing runs from.
    /// </summary>
    private  Vector3 lastSpotOnCirclePosition;
    private  Vector3 lastSpotOnCircleEulerAngles;
    /// <summary>
    /// Sets the circle phase without moving the camera or stopping a clip, unlike
    /// SetPhaseToCircleTable.
    /// </summary>
    public virtual  void OnLaunch()
    {
        phase = "CIRCLE TABLE";
        timer = 0;
        theta = 0;
    }
    public virtual  void Update()
    {
        timer += Time.deltaTime;
        switch (phase) {
        case ("CIRCLE TABLE") :
            // Wraps the timer once per loop; with timeCircleLoop 20 and timer 20.3, timer becomes
            // 0.3 and the orbit starts over.
            if (!(timer < timeCircleLoop)) {
                timer -= timeCircleLoop;
            }
            // With timeCircleLoop 20 and timer 5, theta is 2π·5/20 = π/2, a quarter turn.
            theta = (float)(2 * Math.PI * timer / timeCircleLoop);
            Vector3 localPosition = transform.localPosition;
            // X takes the sine and z the cosine, so theta 0 puts the camera at (0, y,
            // radiusCircle) and π/2 at (radiusCircle, y, 0); local y is left as it was.
            localPosition.x = radiusCircle * Mathf.Sin(theta);
            transform.localPosition = localPosition;
            localPosition = transform.localPosition;
            localPosition.z = radiusCircle * Mathf.Cos(theta);
            transform.localPosition = localPosition;
            Vector3 localEulerAngles = transform.localEulerAngles;
            // Subtracting 180 turns the camera back toward the circle's centre, so theta 0 faces
            // yaw -180.
            localEulerAngles.y = theta * Mathf.Rad2Deg - 180;
            transform.localEulerAngles = localEulerAngles;
            break;
        case ("MATCH INTRO") :
            // The phase lasts as long as the named clip on this object's Animation component; once
            // timer passes that length, control moves on.
            if (!(timer <= animation["CameraMatchIntro"].length)) {
                // Two hand-offs happen: the message switches the camera's phase, and BeginMatch is
                // called on Game.GAME after 0.1 seconds.
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlay");
                Game.GAME.Invoke("BeginMatch", 0.1f);
            }
            break;
        case ("MATCH PLAY") :
            break;
        case ("TRANSITION TO KICK BLUE") :
            if (!(timer <= animation["CameraTransitionToKickBlue"].length)) {
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlayKickBlue");
                Game.GAME.Invoke("NewMatchKick", 0.1f);
            }
            break;
        case ("TRANSITION TO KICK RED") :
            if (!(timer <= animation["CameraTransitionToKickRed"].length)) {
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlayKickRed");
                Game.GAME.Invoke("NewMatchKick", 0.1f);
            }
            break;
        case ("MATCH PLAY KICK BLUE") :
            break;
        case ("MATCH PLAY KICK RED") :
            break;
        case ("TRANSITION FROM KICK BLUE") :
            if (!(timer <= animation["CameraTransitionFromKickBlue"].length)) {
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlay");
                Game.GAME.Invoke("TransitionToMatchDone", 0.1f);
            }
            break;
        case ("TRANSITION FROM KICK RED") :
            if (!(timer <= animation["CameraTransitionFromKickRed"].length)) {
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlay");
                Game.GAME.Invoke("TransitionToMatchDone", 0.1f);
            }
            break;
        case ("KICK MODE INTRO") :
            // Eases from the captured pose toward the blue goal pose with fraction timer /
            // timeKickModeIntro; with a 2-second intro and timer 1, the fraction is 0.5 and each
            // axis sits halfway.
            if (!(timer > timeKickModeIntro)) {
                Vector3 position = transform.position;
                position.x = Mathf.SmoothStep(lastSpotOnCirclePosition.x, fieldGoalBluePosition.x, timer / timeKickModeIntro);
                transform.position = position;
                position = transform.position;
                position.y = Mathf.SmoothStep(lastSpotOnCirclePosition.y, fieldGoalBluePosition.y, timer / timeKickModeIntro);
                transform.position = position;
                position = transform.position;
                position.z = Mathf.SmoothStep(lastSpotOnCirclePosition.z, fieldGoalBluePosition.z, timer / timeKickModeIntro);
                transform.position = position;
                // Each angle axis is eased separately and written back, so the transform is read
                // again before each axis is set.
                Vector3 eulerAngles = transform.eulerAngles;
                eulerAngles.x = Mathf.SmoothStep(lastSpotOnCircleEulerAngles.x, fieldGoalBlueEulerAngles.x, timer / timeKickModeIntro);
                transform.eulerAngles = eulerAngles;
                eulerAngles = transform.eulerAngles;
                eulerAngles.y = Mathf.SmoothStep(lastSpotOnCircleEulerAngles.y, fieldGoalBlueEulerAngles.y, timer / timeKickModeIntro);
                transform.eulerAngles = eulerAngles;
                eulerAngles = transform.eulerAngles;
                eulerAngles.z = Mathf.SmoothStep(lastSpotOnCircleEulerAngles.z, fieldGoalBlueEulerAngles.z, timer / timeKickModeIntro);
                transform.eulerAngles = eulerAngles;
            }
            // Runs once the intro time has passed; the final snap to the exact goal pose is left
            // to SetPhaseToKickMode.
            if (!(timer <= timeKickModeIntro)) {
                // Undoes the +360 that SetPhaseToKickModeIntro added to the target yaw, so
                // fieldGoalBlueEulerAngles goes back to its set value before the next phase uses
                // it.
                if (!(lastSpotOnCircleEulerAngles.y <= 270)) {
                    fieldGoalBlueEulerAngles.y -= 360;
                }
                Game.CAMERAS.flyCam.SendMessage("SetPhaseToKickMode");
                Game.GAME.Invoke("BeginKickMode", 0.1f);
            }
            break;
        case ("KICK PLAY") :
            break;
        default :
            // Any phase string not matched above lands here every frame; an empty string gets a
            // warning and any other value gets an error log.
            if (phase == String.Empty) {
                Debug.LogWarning("WARNING: empty camera phase string");
            }
            else {
                Debug.Log("ERROR: bad camera phase");
            }
            break;
        }
    }
    /// <summary>
    /// Snaps to the stored circle start pose; the next Update overwrites local x, z and yaw, so
    /// only height, pitch and roll from that pose carry over.
    /// </summary>
    public virtual  void SetPhaseToCircleTable()
    {
        timer = 0;
        animation.Stop();
        phase = "CIRCLE TABLE";
        transform.position = circleStartPosition;
        transform.eulerAngles = circleStartEulerAngles;
    }
    public virtual  void SetPhaseToMatchIntro()
    {
        timer = 0;
        animation.Stop();
        phase = "MATCH INTRO";
        // Update compares timer against this clip's length to know when the intro is over.
        animation.Play("CameraMatchIntro");
    }
    public virtual  void SetPhaseToMatchPlay()
    {
        timer = 0;
        animation.Stop();
        phase = "MATCH PLAY";
        transform.position = matchPlayPosition;
        transform.eulerAngles = matchPlayEulerAngles;
    }
    /// <summary>
    /// The camera is first set to the match pose; if the current player's number is neither 1 nor
    /// 2, phase keeps its old value and no clip plays.
    /// </summary>
    public virtual  void SetPhaseToTransitionToKick()
    {
        timer = 0;
        animation.Stop();
        transform.position = matchPlayPosition;
        transform.eulerAngles = matchPlayEulerAngles;
        if (Game.MATCH.currentPlayer.playerNumber == 1) {
            phase = "TRANSITION TO KICK BLUE";
            animation.Play("CameraTransitionToKickBlue");
        }
        else if (Game.MATCH.currentPlayer.playerNumber == 2) {
            phase = "TRANSITION TO KICK RED";
            animation.Play("CameraTransitionToKickRed");
        }
    }
    public virtual  void SetPhaseToMatchPlayKickBlue()
    {
        timer = 0;
        animation.Stop();
        phase = "MATCH PLAY KICK BLUE";
        transform.position = fieldGoalBluePosition;
        transform.eulerAngles = fieldGoalBlueEulerAngles;
    }
    public virtual  void SetPhaseToMatchPlayKickRed()
    {
        timer = 0;
        animation.Stop();
        phase = "MATCH PLAY KICK RED";
        transform.position = fieldGoalRedPosition;
        transform.eulerAngles = fieldGoalRedEulerAngles;
    }
    /// <summary>
    /// Starts from the current player's goal pose before playing the return clip; a player number
    /// other than 1 or 2 leaves phase unchanged.
    /// </summary>
    public virtual  void SetPhaseToTransitionToMatch()
    {
        timer = 0;
        animation.Stop();
        if (Game.MATCH.currentPlayer.playerNumber == 1) {
            transform.position = fieldGoalBluePosition;
            transform.eulerAngles = fieldGoalBlueEulerAngles;
            phase = "TRANSITION FROM KICK BLUE";
            animation.Play("CameraTransitionFromKickBlue");
        }
        else if (Game.MATCH.currentPlayer.playerNumber == 2) {
            transform.position = fieldGoalRedPosition;
            transform.eulerAngles = fieldGoalRedEulerAngles;
            phase = "TRANSITION FROM KICK RED";
            animation.Play("CameraTransitionFromKickRed");
        }
    }
    public virtual  void SetPhaseToKickModeIntro()
    {
        timer = 0;
        animation.Stop();
        phase = "KICK MODE INTRO";
        // Records where the camera stands so the intro can ease from here.
        lastSpotOnCirclePosition = transform.position;
        lastSpotOnCircleEulerAngles = transform.eulerAngles;
        // Keeps the yaw easing short: with a start yaw of 350 and a target of 10, the target
        // becomes 370, a 20-degree turn instead of 340.
        if (!(lastSpotOnCircleEulerAngles.y <= 270)) {
            fieldGoalBlueEulerAngles.y += 360;
        }
    }
    public virtual  void SetPhaseToKickMode()
    {
        timer = 0;
        animation.Stop();
        phase = "KICK PLAY";
        // Puts the camera exactly on the blue goal pose, ending wherever the easing stopped.
        transform.position = fieldGoalBluePosition;
        transform.eulerAngles = fieldGoalBlueEulerAngles;
    }
}
