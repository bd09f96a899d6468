/*
 * Holds one match's state: players, quarter, current player, a quarter clock and a shot clock, and
 * a string phase that other objects read. Play runs BeginMatch, BeginQuarter, BeginTurn,
 * BeginShot, Shoot, then EndShot, which handles the outcome and schedules EndTurn, EndQuarter or
 * TransitionToKick through Game.GAME.Invoke after the pop-up alert time. The kick path runs
 * BeginKick, Kick, EndKick, TransitionToMatch and TransitionToMatchDone, and ends in EndTurn.
 * EndTurn and EndQuarter set phase and then SwapPlayer starts the mini ball. When the ball
 * arrives, MiniBallTravelDone uses phase to begin the next turn or quarter. After quarter 4 the
 * match celebrates, records a score and destroys itself.
 */
using System;
using UnityEngine;

[Serializable] public class Match : ScriptableObject
{
	public int playerCount; 		// given when 'new' is called
	public Player[] playerList; 	// created when 'new' is called
	public int currentQuarter;
	public Player currentPlayer;
	public string shotType; // 'SHOT' or 'KICK'

	public float quarterClock;
	public float shotClock;
	public bool quarterClockRunning;
	public bool shotClockRunning;

	public int outcome;
	public string phase;
	// - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public Match ()
	{
	}

	// consturctor
	public static Match CreateInstance(System.Int32 myPlayerCount)
	{
		// Players are numbered from 1 (count + 1) because GetPlayer, SwapPlayer and UpdateScoreGUI
		// key on 1 and 2. The quarter starts at 0 so the first BeginQuarter makes it 1.
		Match instance = (Match)ScriptableObject.CreateInstance(typeof(Match));

		instance.playerCount = myPlayerCount;
		instance.playerList = new Player[myPlayerCount];
		for (int count = 0; count < instance.playerList.Length; count++)
		{
			instance.playerList[count] = Player.CreateInstance(count + 1, "name", "type", instance);
			instance.UpdateScoreGUI(instance.playerList[count]);
		}
		instance.currentQuarter = 0;
		instance.currentPlayer = instance.GetPlayer(1);
		instance.shotType = "SHOT";
		instance.ResetQuarterClock();
		instance.ResetShotClock();
		instance.quarterClockRunning = false;
		instance.shotClockRunning = false;

		instance.phase = "INTRO";
		

		return instance;
	}

	/// <summary>
	/// Match is a ScriptableObject, so Unity does not call this Update on its own; its owner must
	/// call it every frame for the clocks to count down.
	/// </summary>
	public virtual void Update()
	{
		if (quarterClockRunning)
		{
			quarterClock -= Time.deltaTime;
			UpdateClocksGUI();
			if (quarterClock <= 0)
			{
				// EndShot returns unless phase is "SHOOTING", so phase is forced here. EndShot
				// also stops both clocks, so the shot-clock block below is skipped in the same
				// frame.
				phase = "SHOOTING";
				EndShot("quarterClockExpired");
			}
		}

		if (shotClockRunning)
		{
			shotClock -= Time.deltaTime;
			UpdateClocksGUI();
			if (shotClock <= 0)
			{
				phase = "SHOOTING";
				EndShot("shotClockExpired");
			}
		}
	}

	public virtual void BeginMatch ()
	{
		Debug.Log ("BeginMatch");
		
		Game.MATCH_IN_PROGRESS = true;
		Game.GUI.PutAdBottom();
		Game.GUI.ShowAd();
		BeginQuarter();
	}

	public virtual void BeginQuarter ()
	{
		// Quarters run 1 to 4; EndQuarter compares against 4 to decide between swapping and ending
		// the match.
		currentQuarter += 1;
		ResetQuarterClock();
		BeginTurn();
	}

	public virtual void BeginTurn ()
	{
		ResetShotClock();

		// make sure the right ball is there
		Game.BALL_OBJ.active = true;
		Game.KICKBALL_OBJ.SetActiveRecursively(false);

		BeginShot();
	}

	public virtual void BeginShot ()
	{
		Game.GUI.ShowMenuButton();
		Game.GUI.ShowScoreBox();
		Game.LIBRARY.DeactivateClassroom();
		quarterClockRunning = true;
		shotClockRunning = true;

		// A "robot" player gets an automatic push after 1.5 s. A "human" waits for input. Any
		// other type only logs, and the clocks started above keep running.
		if (currentPlayer.playerType == "robot")
		{
			phase = "AI SHOT";
			Game.HAND_POKE_AI.AIMatchPushAfterSeconds(1.5f);
		}
		else if (currentPlayer.playerType == "human")
			phase = "AWAIT SHOT";
		else
			Debug.Log ("Bad player type.");
	}

	public virtual void Shoot ()
	{
		Game.LIBRARY.PlaySound(Game.LIBRARY.sndFwip, 0.1f);
		Game.MATCH.phase = "SHOOTING";
		// Only the shot clock stops. The quarter clock keeps running during the ball's flight and
		// can still end the shot.
		shotClockRunning = false;
		Game.GUI.HideMenuButton();
		Game.GUI.HideScoreBox();
	}

	public virtual void EndShot (String outcome)  // only called when state = "SHOOTING"
	{	
		// Only the first outcome reported for a shot is handled: this sets phase to "END SHOT", so
		// later reports return here.
		if (Game.MATCH.phase != "SHOOTING")
			return;

		if (Game.DYNAMIC_GUI)
			PlaceDynamicGUI();

		quarterClockRunning = false;
		shotClockRunning = false;
		Game.BALL.phase = "PREP";
		Game.MATCH.phase = "END SHOT";
		Game.INPUT.EraseLine();

		// Outcomes that show an alert delay EndTurn, EndQuarter or the kick by POP_UP_ALERT_TIME
		// so the alert stays visible. "noTouchDown" ends the turn at once. An unknown string
		// leaves the clocks stopped and schedules nothing.
		switch (outcome)
		{
		
		case "noTouchDown":
			Game.BALL.ResetBallInPlace();
			EndTurn();
			break;
		
		case "touchDown":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndTouchDown, 1.0f);
			Game.LIBRARY.PlaySound2(Game.LIBRARY.sndCheer, 1.0f);
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.touchDown;
			Game.GUI.bgPopUpAlert.gameObject.active = true;
			Game.GUI.HideAd();
			Game.BALL.FadeOut();
			// A touchdown scores 6 and leads to a kick, which adds 1 more if it is good.
			Game.MATCH.currentPlayer.currentScore += 6;
			Game.MATCH.currentPlayer.touchDownsThisMatch += 1;
			Game.MATCH.UpdateScoreGUI(currentPlayer);
			Game.LIBRARY.ActivateClassroom();
			Game.GAME.Invoke("TransitionToKick", Game.POP_UP_ALERT_TIME);
			break;
		
		case "touchBack":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndWhistle, 0.5f);
			Game.LIBRARY.PlaySound2(Game.LIBRARY.sndBoo, 1.0f);
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.touchBack;
			Game.GUI.bgPopUpAlert.gameObject.active = true;
			// The reset depends on who shot: the ball returns to the bottom for player 1 and to
			// the top for player 2.
			if (currentPlayer.playerNumber == 1)
				Game.BALL.Invoke("ResetBallBottomTouchback", Game.POP_UP_ALERT_TIME);
			else if (currentPlayer.playerNumber == 2)
				Game.BALL.Invoke("ResetBallTopTouchback", Game.POP_UP_ALERT_TIME);
			Game.GAME.Invoke("EndTurn", Game.POP_UP_ALERT_TIME);
			break;
		
		case "outOfBounds":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndOutOfBounds, 0.3f);
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.outOfBounds;
			Game.GUI.bgPopUpAlert.gameObject.active = true;
			Game.BALL.Invoke("ResetBallCenterTable", Game.POP_UP_ALERT_TIME);
			Game.GAME.Invoke("EndTurn", Game.POP_UP_ALERT_TIME);
			break;
		
		case "shotClockExpired":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndWhistle, 0.5f);
			Game.GUI.HideMenuButton();
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.delayOfGame;
			Game.GUI.bgPopUpAlert.gameObject.active = true;
			Game.BALL.ResetBallInPlace();
			Game.GAME.Invoke("EndTurn", Game.POP_UP_ALERT_TIME);
			break;
		
		case "quarterClockExpired":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndWhistle, 0.5f);
			Game.GUI.HideMenuButton();
			// Quarter 4 shows the game-over texture; EndQuarter then calls VictoryCelebration
			// instead of swapping players.
			switch (currentQuarter)
			{
				case 1:
					Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.endQuarter1;
					break;
				case 2:
					Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.halfTime;
					break;
				case 3:
					Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.endQuarter3;
					break;
				case 4:
					Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.gameOver;
					break;
			}
			Game.GUI.bgPopUpAlert.gameObject.active = true;
			Game.BALL.Invoke("ResetBallCenterTable", Game.POP_UP_ALERT_TIME);
			Game.GAME.Invoke("EndQuarter", Game.POP_UP_ALERT_TIME);
			break;
		}
	}

	public virtual void TransitionToKick ()
	{
		Game.GUI.ClearGUI();
		Game.CAMERAS.flyCam.SendMessage("SetPhaseToTransitionToKick");
	}


	public virtual void BeginKick ()
	{
		// Player 1 kicks with the blue setup toward the red hands goal, and player 2 does the
		// reverse.
		if (currentPlayer.playerNumber == 1)
		{
			Game.KICKBALL.SetupKickBlue();
			Game.HAND_POKE.SetupKickBlue();
			Game.HANDS_GOAL_RED.SetupKick();
		}
		else if (currentPlayer.playerNumber == 2)
		{
			Game.KICKBALL.SetupKickRed();
			Game.HAND_POKE.SetupKickRed();
			Game.HANDS_GOAL_BLUE.SetupKick();
		}

		Game.GUI.PutAdTop();
		Game.GUI.ShowAd();

		Game.GUI.ShowMatchKickGUI();

		if (currentPlayer.playerType == "robot")
		{
			phase = "AI KICK";
			Game.HAND_POKE_AI.AIMatchKickAfterSeconds(2f);
		}
		else if (currentPlayer.playerType == "human")
			phase = "AWAIT KICK";
		else
			Debug.Log ("Bad player type.");
	}

	public virtual void Kick ()
	{
		Game.GUI.ClearGUI();
		Game.LIBRARY.PlaySound(Game.LIBRARY.sndFwip, 0.1f);
		Game.MATCH.phase = "KICKING";

		if (currentPlayer.playerNumber == 1)
			Game.HAND_POKE.SendMessage("KickBlue");
		else if (currentPlayer.playerNumber == 2)
			Game.HAND_POKE.SendMessage("KickRed");
	}

	public virtual void EndKick (System.Object outcome)
	{
		// A value that is not a string becomes null and matches no case, as does any string other
		// than "fieldGoal" or "miss"; either way nothing is scheduled.
		switch (outcome as string)
		{
		case "fieldGoal":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndItsGood, 1.0f);
			Game.LIBRARY.PlaySound2(Game.LIBRARY.sndCheer, 1.0f);
			Game.GUI.bgPopUpAlertHigh.texture = Game.LIBRARY.itsGood;
			Game.GUI.bgPopUpAlertHigh.gameObject.active = true;
			Game.MATCH.currentPlayer.currentScore += 1;
			Game.MATCH.currentPlayer.fieldGoalsThisMatch += 1;
			Game.MATCH.UpdateScoreGUI(currentPlayer);
			Game.GAME.Invoke("TransitionToMatch", Game.POP_UP_ALERT_TIME);
			break;
		
		case "miss":
			Game.LIBRARY.PlaySound(Game.LIBRARY.sndNoGood, 1.0f);
			Game.LIBRARY.PlaySound2(Game.LIBRARY.sndBoo, 0.8f);
			Game.GUI.bgPopUpAlertHigh.texture = Game.LIBRARY.noGood;
			Game.GUI.bgPopUpAlertHigh.gameObject.active = true;
			Game.GAME.Invoke("TransitionToMatch", Game.POP_UP_ALERT_TIME);
			break;
		}
	}

	public virtual void TransitionToMatch ()
	{
		Game.GUI.ClearGUI();
		Game.GUI.HideAd();
		Game.CAMERAS.flyCam.SendMessage("SetPhaseToTransitionToMatch");
		Game.BALL.ResetBallCenterTable();
		Game.BALL.FadeIn();
	}

	/// <summary>
	/// Runs after the camera returns to the table: both hands goals are hidden in "PREP", and
	/// EndTurn gives the next shot to the other player.
	/// </summary>
	public virtual void TransitionToMatchDone ()
	{		
		Game.GUI.ShowMatchGUI();
		Game.GUI.ShowAd();
		Game.LIBRARY.DeactivateClassroom();
		Game.HANDS_GOAL_BLUE.ResetHands();
		Game.HANDS_GOAL_RED.ResetHands();
		Game.MATCH.EndTurn();
	}

	public virtual void EndTurn()
	{
		ResetShotClock();
		Game.GUI.bgPopUpAlert.gameObject.active = false;
		Game.GUI.bgPopUpAlertHigh.gameObject.active = false;
		// Phase must be set before SwapPlayer, because MiniBallTravelDone reads it when the mini
		// ball arrives.
		phase = "END TURN";
		SwapPlayer();
	}

	public virtual void EndQuarter()
	{
		ResetShotClock();
		ResetQuarterClock();
		Game.GUI.bgPopUpAlert.gameObject.active = false;
		phase = "END QUARTER";
		// After quarters 1 to 3 the other player starts the next quarter; at 4 the match ends.
		if (currentQuarter < 4)
			SwapPlayer();
		else
			VictoryCelebration();
	}

	public virtual void SwapPlayer()
	{
		if (currentPlayer.playerNumber == 1)
		{
			currentPlayer = GetPlayer(2);
			Game.MINI_BALL.TravelOneToTwo();
			Game.GUI.PutAdTop();
		}
		else if (currentPlayer.playerNumber == 2)
		{
			currentPlayer = GetPlayer(1);
			Game.MINI_BALL.TravelTwoToOne();
			Game.GUI.PutAdBottom();
		}
		else
			Debug.Log ("ERROR: Swap player screwing up.");
	}

	public virtual void MiniBallTravelDone()
	{
		// Phases other than "END TURN" and "END QUARTER" ignore the mini ball's arrival.
		switch (phase)
		{
		case "END TURN":
			BeginTurn();
			break;
		
		case "END QUARTER":
			BeginQuarter();
			break;
		}
	}

	public virtual void VictoryCelebration()
	{
		outcome = GetWinner();

		switch (outcome)
		{
		case 0:
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.gameTied;
			break;
		
		case 1:
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.playerOneWins;
			break;
		
		case 2:
			Game.GUI.bgPopUpAlert.texture = Game.LIBRARY.playerTwoWins;
			break;
		}

		Game.LIBRARY.PlaySound2(Game.LIBRARY.sndCheer, 1.0f);
		Game.GUI.bgPopUpAlert.gameObject.active = true;
		// The result alert stays up for twice the usual alert time before EndMatch.
		Game.GAME.Invoke("EndMatch", Game.POP_UP_ALERT_TIME*2);
	}

	public virtual void EndMatch ()
	{
		phase = "END MATCH";
		Game.GUI.bgPopUpAlert.gameObject.active = false;

		// A score is recorded only when player 2 is a robot. It stores player 1's points and
		// margin; for example, 13 to 7 records 13 with margin 6.
		if (GetPlayer(2).playerType == "robot")
		{
			System.DateTime now = System.DateTime.Now;
			String timestamp = now.ToString();
		
			Score score = Score.CreateInstance(GetPlayer(1).currentScore, GetPlayer(1).currentScore - GetPlayer(2).currentScore, timestamp);
			Game.OWNER.RecordScore(score);
		}

		Game.MATCH.CleanUpMatch();
		Game.GAME.GoToHighScores();
		
	}

	public virtual void EndMatchEarly ()
	{
		Game.MATCH.CleanUpMatch();
	}

	public virtual void CleanUpMatch ()
	{
		for (int count = 0; count < playerCount; count++)
		{
			// Each player and the match are destroyed after a 1 s delay.
			Destroy(playerList[count], 1.0f);
		}
		
		Destroy (this, 1.0f);
	}

	public virtual Player GetPlayer (int id)
	{
		Player returnMe = null;
		// Scans every player and keeps the last match; it returns null if no player has that
		// number.
		foreach (Player player in playerList)
		{
			if (player.playerNumber == id)
				returnMe = player;
		}
		return returnMe;
	}

	public virtual void PlaceDynamicGUI()
	{
		// The score box goes to the bottom when the ball's x is above 0, and the menu button goes
		// right when its z is above 0.
		if (Game.BALL.transform.position.x > 0)
			Game.GUI.PlaceMatchScoreBoxAtBottom();
		else
			Game.GUI.PlaceMatchScoreBoxAtTop();

		if (Game.BALL.transform.position.z > 0)
			Game.GUI.PlaceMenuButtonAtRight();
		else
			Game.GUI.PlaceMenuButtonAtLeft();
	}

	public virtual void ResetShotClock()
	{
		shotClock = Game.SHOT_LENGTH;
	}

	public virtual void ResetQuarterClock()
	{
		quarterClock = Game.QUARTER_LENGTH;
	}

	public virtual void UpdateScoreGUI(Player player)
	{
		
		switch (player.playerNumber)
		{
		case 1:
			Game.GUI.txtPlayerScoreOne.text = "Player One: " + player.currentScore;
			break;
		
		case 2:
			Game.GUI.txtPlayerScoreTwo.text = "Player Two: " + player.currentScore;
			break;
		
		default:
			Debug.Log ("ERROR: bad player number in UpdateScoreGUI");
			break;
		}
	}

	public virtual void UpdateClocksGUI()
	{
		// "F1" gives one decimal, so 12.345 shows as "12.3" and quarter 2 at 45 shows as "Q2
		// 45.0".
		Game.GUI.txtClockShot.text = "SHOT   " + shotClock.ToString("F1");

		Game.GUI.txtClockQuarter.text = "Q" + currentQuarter + "     " + quarterClock.ToString("F1");
	}

	public virtual int GetWinner()
	{
		// Only the first two players are compared. The result 0, 1 or 2 selects the tie,
		// player-one or player-two texture in VictoryCelebration.
		if (playerList[0].currentScore > playerList[1].currentScore)
			return 1;
		else if (playerList[1].currentScore > playerList[0].currentScore)
			return 2;
		else return 0;
	}
}
