/*
 * Acts as the game's central controller. Awake seeds PlayerPrefs on a first run, loads the Owner
 * and settings once per process, and publishes this instance and its sibling components through
 * static fields. Start caches the Library's scene objects and their components in more statics.
 * The GoTo methods and BUTTON handlers then switch between main menu, match, kick mode, high
 * scores and help by setting MODE and showing, hiding or resetting the GUI, balls and hands. Match
 * calls are forwarded to the static MATCH, which one of the match-mode entry methods must create
 * first, and kick results return through EndKick, which routes them by MODE.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Game : MonoBehaviour
{
    /// <summary>
    /// Set at the end of the first Awake. Because it is static, a later Awake skips the launch
    /// block but still reassigns GAME and the component statics.
    /// </summary>
    public static bool LAUNCHED;
    public static bool DEBUG;
    public static bool FIRST_LAUNCH;
    public static bool CACHED_ASSETS;
    public static bool ALLOW_SUBMIT_SCORES;
    public static Owner OWNER;

    public static bool SOUND;
    /// <summary>
    /// Besides the listed values, MODE is also "IN GAME MENU" while the pause menu is open. Update
    /// forwards to MATCH only when it is "MATCH".
    /// </summary>
    public static string MODE;                      /// MAIN MENU, MATCH, KICK
    /// <summary>
    /// Holds MODE from just before the pause menu opened. Return To Game restores it, and the
    /// end-game confirmation uses it to choose what to end.
    /// </summary>
    public static string PREVIOUS_MODE;
    public static bool PAUSED;
    public static bool DOWN_ON_AD;

    public static Game GAME;
    public static GameGUI GUI;
    public static GameInput INPUT;
    public static Cameras CAMERAS;
    public static Library LIBRARY;
    public static Match MATCH;
    public static bool MATCH_IN_PROGRESS;
    /// <summary>
    /// Awake overwrites this from the stored "_gameVersion": a stored "FREE" stays FREE and any
    /// other value becomes "PAID". FREE makes New Game and Kick Mode play a video ad first.
    /// </summary>
    public static string VERSION = "PAID";
    public static string GLOBAL_HIGH_SCORES_URL = "http://www.gamestudio.example/paperfootball3D/highscores.php";
    public static string MORE_GAMES_URL = "http://www.gamestudio.example/paperfootball3D/appconfig/moregames.php";
    public static string UPGRADE_URL = "http://www.gamestudio.example/paperfootball3D/appconfig/upgrade.php";
    public static string PRIVATO_URL = "http://www.gamestudio.example";
    public static string AD_COLONY_URL = "http://www.gamestudio.example/paperfootball3D/adcolony2.php";

    public static GameObject BALL_OBJ;
    public static Ball BALL;
    public static GameObject BALL_SHADOW_PREFAB_IN_USE;
    public static GameObject BALL_SHADOW_OBJ;
    public static BlobShadow BALL_SHADOW;

    public static GameObject KICKBALL_OBJ;
    public static Ball KICKBALL;

    public static GameObject HAND_POKE_OBJ;
    public static HandPoke HAND_POKE;

    public static GameObject HAND_POKE_AI_OBJ;
    public static HandPokeAI HAND_POKE_AI;

    /// BLUE and RED HANDS for MATCH PLAY
    public static GameObject HANDS_GOAL_BLUE_OBJ;
    public static GameObject HANDS_GOAL_RED_OBJ;
    public static HandsGoal HANDS_GOAL_BLUE;
    public static HandsGoal HANDS_GOAL_RED;

    public static GameObject MINI_BALL_OBJ;
    public static MiniBall MINI_BALL;

    public static bool DYNAMIC_GUI = true;

    public static float QUARTER_LENGTH = 60;
    public static float SHOT_LENGTH = 10;
    /// <summary>
    /// Seconds the kick-mode result popup stays up before NewKick is invoked.
    /// </summary>
    public static float POP_UP_ALERT_TIME = 1.5f;
    public static bool LOG_ONCE;

    public virtual void Awake()
    {
        GAME = this;
        // The "as" casts give null when a component is absent, so GameGUI, GameInput, Cameras and
        // Library are expected on this same GameObject.
        GUI = GetComponent(typeof(GameGUI)) as GameGUI;
        INPUT = GetComponent(typeof(GameInput)) as  GameInput;
        CAMERAS = GetComponent(typeof(Cameras)) as Cameras;
        LIBRARY = GetComponent(typeof(Library)) as Library;
        // The "_firstLaunch" key is missing only before the first run. Seeding the five score
        // slots (points, margin and date 1 to 5) means the Owner's reads below find every key.
        if (!PlayerPrefs.HasKey("_firstLaunch"))
        {
            print("GAME: first launch");
            PlayerPrefs.SetInt("_firstLaunch", 1);
            // On a fresh process VERSION still holds its initial value, so a new install records
            // "PAID".
            PlayerPrefs.SetString("_gameVersion", VERSION);
            PlayerPrefs.SetInt("_sound", 1);
            PlayerPrefs.SetInt("_allowSubmitScores", 1);
            var ownerName = "Player";
            PlayerPrefs.SetString("_ownerName", ownerName);
            PlayerPrefs.SetInt("_kickModeBest", 0);
            PlayerPrefs.SetInt("points1", 0);
            PlayerPrefs.SetInt("points2", 0);
            PlayerPrefs.SetInt("points3", 0);
            PlayerPrefs.SetInt("points4", 0);
            PlayerPrefs.SetInt("points5", 0);
            PlayerPrefs.SetInt("margin1", 0);
            PlayerPrefs.SetInt("margin2", 0);
            PlayerPrefs.SetInt("margin3", 0);
            PlayerPrefs.SetInt("margin4", 0);
            PlayerPrefs.SetInt("margin5", 0);
            PlayerPrefs.SetString("date1", string.Empty);
            PlayerPrefs.SetString("date2", string.Empty);
            PlayerPrefs.SetString("date3", string.Empty);
            PlayerPrefs.SetString("date4", string.Empty);
            PlayerPrefs.SetString("date5", string.Empty);
        }
        // Runs once per process, because LAUNCHED is static and is set at the end of this block.
        if (!LAUNCHED)
        {
            print("GAME: launch");
            // The Owner is created and loaded after the first-run seeding, so its preference keys
            // already exist.
            OWNER = Owner.CreateInstance();
            OWNER.ReadDataFromPrefs();
            OWNER.ReadScoresFromPrefs();
            // Reads 1 only on the run that just seeded the keys. The block further down writes 0
            // back.
            if (PlayerPrefs.GetInt("_firstLaunch") == 1) FIRST_LAUNCH = true;
            else FIRST_LAUNCH = false;
            // Only a stored 0 turns sound off; any other value counts as on. FlipSound writes only
            // 0 or 1.
            if (PlayerPrefs.GetInt("_sound") == 0) SOUND = false;
            else SOUND = true;
            if  (PlayerPrefs.GetInt("_allowSubmitScores") == 0) ALLOW_SUBMIT_SCORES = false;
            else ALLOW_SUBMIT_SCORES = true;
            if (PlayerPrefs.GetString("_gameVersion") == "FREE") VERSION = "FREE";
            else VERSION = "PAID";

            // run the remaining awake stuff
            GUI.LateAwake();
            PAUSED = false;
            if (SOUND)
            {
                GUI.txtSound.text = "Sound: ON";
                // Background audio starts only when SOUND is on. It plays through the AudioSource
                // on this GameObject.
                GAME.audio.Play();
            }
            else GUI.txtSound.text = "Sound: OFF";
            if (FIRST_LAUNCH)
            {
                // Storing 0 means the next process reads FIRST_LAUNCH as false.
                PlayerPrefs.SetInt("_firstLaunch", 0);
                FIRST_LAUNCH = false;
            }
            LAUNCHED = true;
        }
    }

    public virtual void AssetsLoaded()
    {
        LIBRARY.AssignAssets();
    }

    /// <summary>
    /// Sets the GUI phase to "MAIN MENU FLAGGED" with its timer at zero. It then caches every ball
    /// and hand object and its component and calls each one's OnLaunch. The GoTo and BUTTON methods
    /// depend on these statics, so they must not run before Start.
    /// </summary>
    public virtual void Start()
    {
        Debug.Log("GAME: start");
        GUI.ClearGUI();
        GUI.HideAd();
        LIBRARY.ActivateClassroom();
        LIBRARY.ActivateSkybox();
        GUI.timer = 0;
        GUI.phase = "MAIN MENU FLAGGED";
        // The mini ball comes from the GUI, while the other objects come from the Library.
        MINI_BALL_OBJ = GUI.miniBall.gameObject;
        MINI_BALL = MINI_BALL_OBJ.GetComponent(typeof(MiniBall)) as MiniBall;
        BALL_OBJ = LIBRARY.paperFootball;
        BALL = BALL_OBJ.GetComponent(typeof(Ball)) as Ball;
        BALL.OnLaunch();
        KICKBALL_OBJ = LIBRARY.paperFootballKick;
        KICKBALL = KICKBALL_OBJ.GetComponent(typeof(Ball)) as Ball;
        KICKBALL.OnLaunch();
        HAND_POKE_OBJ = LIBRARY.handPoke;
        HAND_POKE = HAND_POKE_OBJ.GetComponent(typeof(HandPoke)) as HandPoke;
        HAND_POKE.OnLaunch();
        HAND_POKE_AI_OBJ = LIBRARY.handPokeAI;
        HAND_POKE_AI = HAND_POKE_AI_OBJ.GetComponent(typeof(HandPokeAI)) as HandPokeAI;
        HAND_POKE_AI.OnLaunch();
        HANDS_GOAL_BLUE_OBJ = LIBRARY.handsGoalBlue;
        HANDS_GOAL_RED_OBJ = LIBRARY.handsGoalRed;
        HANDS_GOAL_BLUE = HANDS_GOAL_BLUE_OBJ.GetComponent(typeof(HandsGoal)) as HandsGoal;
        HANDS_GOAL_RED = HANDS_GOAL_RED_OBJ.GetComponent(typeof(HandsGoal)) as HandsGoal;
        HANDS_GOAL_BLUE.OnLaunch();
        HANDS_GOAL_RED.OnLaunch();
        // SendMessage calls a method by name on the fly camera's components. Renaming the receiver
        // is not caught at compile time, and Unity logs an error when no component receives the
        // message.
        CAMERAS.flyCam.SendMessage("OnLaunch");
    }

    public virtual void Update()
    {
        // While paused, the match gets no Update calls, so it stays frozen until Return To Game
        // clears PAUSED.
        if (PAUSED) return; /// if in menu, do nothing
        if (MODE == "MATCH") MATCH.Update();
    }

    /// <summary>
    /// Puts the scene into its menu state. The paper football is shown, active and recentred on the
    /// table, the kick ball and hand are hidden, both goal hands are reset, and the fly camera
    /// circles the table. Ending a match early and ending kick mode both finish here.
    /// </summary>
    public virtual void GoToMainMenu()
    {
        GUI.phase = "MAIN MENU";
        GUI.ClearGUI();
        LIBRARY.ActivateClassroom();
        LIBRARY.ActivateSkybox();
        MODE = "MAIN MENU";
        GUI.ShowMainMenu();
        GUI.PutAdTop();
        GUI.ShowAd();
        BALL.Show();
        BALL.Activate();
        BALL.ResetBallCenterTable();
        KICKBALL.Hide();
        KICKBALL.Deactivate();
        HAND_POKE.Hide();
        HAND_POKE.Deactivate();
        HAND_POKE_AI.Deactivate();
        HANDS_GOAL_BLUE.ResetHands();
        HANDS_GOAL_RED.ResetHands();
        CAMERAS.SwitchToCamera(CAMERAS.flyCam);
        CAMERAS.flyCam.SendMessage("SetPhaseToCircleTable");
    }

    /// <summary>
    /// Only swaps the menus. MODE is not changed, and the match is created later by the one- or
    /// two-player handlers.
    /// </summary>
    public virtual void GoToNewGame()
    {
        Debug.Log("Go To New Game");
        GUI.ClearGUI();
        GUI.HideAd();
        GUI.ShowChoosePlayersMenu();
    }

    /// <summary>
    /// Creates a two-player match with player 2 as a robot, addressing the players as 1 and 2. MODE
    /// stays as it was until BeginMatch sets "MATCH", so Update does not drive the match during the
    /// camera intro.
    /// </summary>
    public virtual void GoToSinglePlayerMatchMode()
    {
        Debug.Log("One Player");
        GUI.ClearGUI();
        GAME.audio.Stop();
        MATCH = Match.CreateInstance(2);
        MATCH.GetPlayer(1).playerName = "Player 1";
        MATCH.GetPlayer(1).playerType = "human";
        MATCH.GetPlayer(2).playerName = "Player 2";
        MATCH.GetPlayer(2).playerType = "robot";
        CAMERAS.flyCam.SendMessage("SetPhaseToMatchIntro");
    }

    /// <summary>
    /// Same as the single-player setup, except both players are human.
    /// </summary>
    public virtual void GoToTwoPlayerMatchMode()
    {
        Debug.Log("Two Players");
        GUI.ClearGUI();
        GAME.audio.Stop();
        MATCH = Match.CreateInstance(2);
        MATCH.GetPlayer(1).playerName = "Player 1";
        MATCH.GetPlayer(1).playerType = "human";
        MATCH.GetPlayer(2).playerName = "Player 2";
        MATCH.GetPlayer(2).playerType = "human";
        CAMERAS.flyCam.SendMessage("SetPhaseToMatchIntro");
    }

    /// <summary>
    /// MODE is not set here. BeginKickMode sets it to "KICK" once the camera intro hands over.
    /// </summary>
    public virtual void GoToKickMode()
    {
        Debug.Log("Go To Kick Mode");
        GUI.ClearGUI();
        GUI.HideAd();
        GAME.audio.Stop();
        CAMERAS.flyCam.SendMessage("SetPhaseToKickModeIntro");
    }

    /// <summary>
    /// Setting MODE to "MAIN MENU" stops Update from driving a match. The name field is prefilled
    /// with the owner's name.
    /// </summary>
    public virtual void GoToHighScores()
    {
        Debug.Log("Go To High Scores");
        GUI.ClearGUI();
        GUI.HideAd();
        MODE = "MAIN MENU";
        GUI.ShowHighScores();
        GUI.phase = "HIGH SCORES";
        GUI.stringToEdit = OWNER.ownerName;
        // Concatenating with string.Empty turns the number into text, so a best of 7 shows as "7".
        GUI.txtHighScoresStreak.text = string.Empty + OWNER.kickModeBest;
        BALL.Hide();
        BALL.Deactivate();
        KICKBALL.Hide();
        KICKBALL.Deactivate();
        HAND_POKE.Hide();
        HAND_POKE.Deactivate();
        HAND_POKE_AI.Deactivate();
        HANDS_GOAL_BLUE.ResetHands();
        HANDS_GOAL_RED.ResetHands();
        CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlay");
    }

    /// <summary>
    /// Same teardown as high scores, but the GUI phase is not changed.
    /// </summary>
    public virtual void GoToHelp()
    {
        Debug.Log("Go To Help");
        GUI.ClearGUI();
        GUI.HideAd();
        MODE = "MAIN MENU";
        GUI.ShowHelp();
        BALL.Hide();
        BALL.Deactivate();
        KICKBALL.Hide();
        KICKBALL.Deactivate();
        HAND_POKE.Hide();
        HAND_POKE.Deactivate();
        HAND_POKE_AI.Deactivate();
        HANDS_GOAL_BLUE.ResetHands();
        HANDS_GOAL_RED.ResetHands();
        CAMERAS.flyCam.SendMessage("SetPhaseToMatchPlay");
    }

    /// <summary>
    /// Opens the more-games page in a web view through the AdColony class. Upgrade and the last
    /// link button work the same way with their own URLs.
    /// </summary>
    public virtual void GoToMoreGames()
    {
        Debug.Log("Go To More Games");
        AdColony.MakeMyWebView(MORE_GAMES_URL);
    }

    public virtual void GoToUpgrade()
    {
        Debug.Log("Go To Upgrade");
        AdColony.MakeMyWebView(UPGRADE_URL);
    }

    public virtual void GoToPrivato()
    {
        Debug.Log("Go To Privato.com");
        AdColony.MakeMyWebView(PRIVATO_URL);
    }

    /// <summary>
    /// Toggles SOUND and stores it as 0 or 1 under "_sound", which matches the read in Awake. It
    /// also stops or restarts the background audio right away.
    /// </summary>
    public virtual void FlipSound()
    {
        Debug.Log("Flip Sound");
        if (SOUND)
        {
            SOUND = false;
            GUI.txtSound.text = "Sound: OFF";
            PlayerPrefs.SetInt("_sound", 0);
            GAME.audio.Stop();
        }
        else
        {
            SOUND = true;
            GUI.txtSound.text = "Sound: ON";
            PlayerPrefs.SetInt("_sound", 1);
            GAME.audio.Play();
        }
    }

    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. Yielding the WWW suspends it until
    /// the request finishes. A non-empty error string means the upload failed, and either way the
    /// only result is a log line.
    /// </summary>
    public virtual IEnumerator UploadScore(string url)
    {
        Debug.Log("Uploading score with: " + url);
        WWW www = new WWW(url);
        Debug.Log("Upload in progress");
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) Debug.Log(www.error);
        else Debug.Log("Score upload completed successfully.");
    }

    public virtual void BUTTON_NewGame_Pressed()
    {
        // FREE builds play a video ad before the player-count menu; PAID builds go straight to it.
        if (VERSION == "FREE") AdColony.AdPlayVideo();
        GAME.GoToNewGame();
    }

    public virtual void BUTTON_KickMode_Pressed()
    {
        if (VERSION == "FREE") AdColony.AdPlayVideo();
        GAME.GoToKickMode();
    }

    public virtual void BUTTON_HighScores_Pressed()
    {
        // Presses are ignored while the main menu is still in its fade-in phase.
        if (GUI.phase == "MAIN MENU FADE IN") return;
        GAME.GoToHighScores();
    }

    public virtual void BUTTON_HighScoresBack_Pressed()
    {
        GAME.GoToMainMenu();
    }

    public virtual void BUTTON_HighScoresGlobals_Pressed()
    {
        Debug.Log("BUTTON_HighScoresGlobals_Pressed");

        // Reads OWNER.scores[0] without a length check, so the score list must hold at least one
        // entry. The upload runs as a coroutine while the web view opens at once, so the page can
        // load before the upload has finished.
        string uploadString = OWNER.scores[0].GetUploadString();
        GAME.StartCoroutine(GAME.UploadScore(uploadString));
        AdColony.MakeMyWebView(GLOBAL_HIGH_SCORES_URL);

    }
    public virtual void BUTTON_Help_Pressed()
    {
        GAME.GoToHelp();
    }

    public virtual void BUTTON_MoreGames_Pressed()
    {
        GAME.GoToMoreGames();
    }

    public virtual void BUTTON_Upgrade_Pressed()
    {
        GAME.GoToUpgrade();
    }

    public virtual void BUTTON_Privato_Pressed()
    {
        GAME.GoToPrivato();
    }

    public virtual void BUTTON_Sound_Pressed()
    {
        GAME.FlipSound();
    }

    public virtual void BUTTON_Quit_Pressed()
    {
        Application.Quit();
    }

    public virtual void BUTTON_OnePlayer_Pressed()
    {
        GAME.GoToSinglePlayerMatchMode();
    }

    public virtual void BUTTON_TwoPlayers_Pressed()
    {
        GAME.GoToTwoPlayerMatchMode();
    }

    /// <summary>
    /// Saves MODE for Return To Game, pauses, and cancels the current touch before showing the
    /// pause GUI. The kick-mode version below differs only in which menu button it hides.
    /// </summary>
    public virtual void BUTTON_Menu_Pressed()
    {
        Debug.Log("In-Game Menu");
        PREVIOUS_MODE = MODE;
        MODE = "IN GAME MENU";
        PAUSED = true;
        INPUT.CancelTouch();
        GUI.HideMenuButton();
        GUI.HideAd();
        GUI.ShowPauseGUI();
    }

    public virtual void BUTTON_Menu_Down()
    {
    }

    public virtual void BUTTON_MenuKickMode_Pressed()
    {
        Debug.Log("In-Game Menu");
        PREVIOUS_MODE = MODE;
        MODE = "IN GAME MENU";
        PAUSED = true;
        INPUT.CancelTouch();
        GUI.HideMenuButtonKickMode();
        GUI.HideAd();
        GUI.ShowPauseGUI();
    }

    public virtual void BUTTON_MenuKickMode_Down()
    {
    }

    /// <summary>
    /// Restores MODE and chooses which menu button to bring back. Kick mode, or a match in the "AI
    /// KICK", "AWAIT KICK" or "KICKING" phase, gets the kick-mode button; for example, pausing
    /// while a match phase is "KICKING" restores the kick-mode button. Because the KICK test comes
    /// first, MATCH is never read in kick mode.
    /// </summary>
    public virtual void BUTTON_MenuReturnToGame_Pressed()
    {
        Debug.Log("Return To Game");
        PAUSED = false;
        GUI.HidePauseGUI();
        GUI.ShowAd();
        MODE = PREVIOUS_MODE;
        if (MODE == "KICK")
        {
            GUI.ShowMenuButtonKickMode();
        }
        else if (MATCH.phase == "AI KICK" || MATCH.phase == "AWAIT KICK" || MATCH.phase == "KICKING")
        {
            GUI.ShowMenuButtonKickMode();
        }
        else
        {
            GUI.ShowMenuButton();
        }
    }

    public virtual void BUTTON_MenuEndGame_Pressed()
    {
        Debug.Log("End Game");
        GUI.HidePauseGUI();
        GUI.ShowAreYouSureGUI();
    }

    /// <summary>
    /// Unpauses and then ends whatever was running before the pause. A PREVIOUS_MODE other than
    /// "MATCH" or "KICK" only clears the GUI.
    /// </summary>
    public virtual void BUTTON_MenuSureYes_Pressed()
    {
        Debug.Log("Yes");
        PAUSED = false;
        GUI.ClearGUI();
        if (PREVIOUS_MODE == "MATCH")
        {
            GAME.EndMatchEarly();
        }
        else if (PREVIOUS_MODE == "KICK")
        {
            GAME.EndKickMode();
        }
    }

    public virtual void BUTTON_MenuSureNo_Pressed()
    {
        Debug.Log("No");
        GUI.HideAreYouSureGUI();
        GUI.ShowPauseGUI();
    }

    /// <summary>
    /// The kick ball always runs its own EndKick first. The outcome then goes to the match or to
    /// kick mode by MODE, and in any other mode it goes nowhere.
    /// </summary>
    public virtual void EndKick(string outcome)
    {
        KICKBALL.EndKick();
        if (MODE == "MATCH")
        {
            GAME.MatchEndKick(outcome);
        }
        else if (MODE == "KICK")
        {
            GAME.KickEndKick(outcome);
        }
    }

    /// <summary>
    /// MODE is set before MATCH.BeginMatch, so Update forwards to the match from the next frame on.
    /// </summary>
    public virtual void BeginMatch()
    {
        MODE = "MATCH";
        LIBRARY.DeactivateSkybox();
        GUI.ShowMatchGUI();
        HANDS_GOAL_BLUE.ResetHands();
        HANDS_GOAL_RED.ResetHands();
        MATCH.BeginMatch();
    }

    /// <summary>
    /// This and the following methods forward straight to MATCH and need a match to exist.
    /// NewMatchKick and BeginKick make the same call.
    /// </summary>
    public virtual void TransitionToKick()
    {
        MATCH.TransitionToKick();
    }

    public virtual void NewMatchKick()
    {
        MATCH.BeginKick();
    }

    public virtual void MatchEndKick(string outcome)
    {
        MATCH.EndKick(outcome);
    }

    public virtual void EndTurn()
    {
        MATCH.EndTurn();
    }

    public virtual void EndQuarter()
    {
        MATCH.EndQuarter();
    }

    public virtual void EndMatch()
    {
        MATCH.EndMatch();
    }

    public virtual void BeginKick()
    {
        MATCH.BeginKick();
    }

    public virtual void TransitionToMatch()
    {
        MATCH.TransitionToMatch();
    }

    public virtual void TransitionToMatchDone()
    {
        MATCH.TransitionToMatchDone();
    }

    /// <summary>
    /// Lets the match end first, then resets the scene through GoToMainMenu.
    /// </summary>
    public virtual void EndMatchEarly()
    {
        MATCH.EndMatchEarly();
        GAME.GoToMainMenu();
    }

    /// <summary>
    /// Each kick-mode session starts with a streak of 0. The paper football fades out while the
    /// kick ball and hand are activated, and then the first kick is set up.
    /// </summary>
    public virtual void BeginKickMode()
    {
        MODE = "KICK";
        LIBRARY.DeactivateSkybox();
        GUI.ShowKickModeGUI();
        GUI.PutAdTop();
        GUI.ShowAd();
        OWNER.kickModeStreak = 0;
        GAME.UpdateKickScoreGUI();
        BALL.FadeOut();
        KICKBALL.Activate();
        HAND_POKE.Activate();
        HANDS_GOAL_BLUE.ResetHands();
        HANDS_GOAL_RED.ResetHands();
        GAME.NewKick();
    }

    /// <summary>
    /// Runs for the first kick and, through Invoke, after each result. It hides the previous result
    /// popup and sets up the blue-side kick against the red goal hands.
    /// </summary>
    public virtual void NewKick()
    {
        GUI.bgPopUpAlertHigh.gameObject.active = false;
        GUI.ShowMenuButtonKickMode();
        GUI.ShowKickModeScore();
        KICKBALL.SetupKickBlue();
        HAND_POKE.SetupKickBlue();
        HANDS_GOAL_RED.SetupKick();
    }

    /// <summary>
    /// Kick mode always kicks blue. In a match, player 1 kicks blue and player 2 kicks red, and any
    /// other player number sends no kick message.
    /// </summary>
    public virtual void Kick()
    {
        LIBRARY.PlaySound(LIBRARY.sndFwip, 0.1f);
        GUI.HideMenuButtonKickMode();
        GUI.HideKickModeScore();
        if (MODE == "KICK") HAND_POKE.SendMessage("KickBlue");
        else if (MODE == "MATCH")
        {
            if (MATCH.currentPlayer.playerNumber == 1) HAND_POKE.SendMessage("KickBlue");
            else if (MATCH.currentPlayer.playerNumber == 2) HAND_POKE.SendMessage("KickRed");
        }
    }

    /// <summary>
    /// A "fieldGoal" adds one to the streak and asks the Owner to update its best, so a streak of 3
    /// becomes 4. A "miss" resets the streak to 0. Both show the result popup and schedule NewKick.
    /// Any other outcome string matches no case, so nothing is shown and no next kick is scheduled.
    /// </summary>
    public virtual void KickEndKick(string outcome)
    {
        switch (outcome)
        {
            case "fieldGoal":
                LIBRARY.PlaySound(LIBRARY.sndItsGood, 1);
                LIBRARY.PlaySound2(LIBRARY.sndCheer, 1);
                GUI.bgPopUpAlertHigh.texture = LIBRARY.itsGood;
                GUI.bgPopUpAlertHigh.gameObject.active = true;
                OWNER.kickModeStreak++;
                OWNER.UpdateKickModeBest();
                GAME.UpdateKickScoreGUI();
                // Invoke finds the method by its name string, so renaming NewKick breaks this call
                // without a compile error.
                GAME.Invoke("NewKick", POP_UP_ALERT_TIME);
            break;

            case "miss":
                LIBRARY.PlaySound(LIBRARY.sndNoGood, 1);
                LIBRARY.PlaySound2(LIBRARY.sndBoo, 0.8f);
                GUI.bgPopUpAlertHigh.texture = LIBRARY.noGood;
                GUI.bgPopUpAlertHigh.gameObject.active = true;
                OWNER.kickModeStreak = 0;
                GAME.UpdateKickScoreGUI();
                GAME.Invoke("NewKick", POP_UP_ALERT_TIME);
            break;
        }
    }

    /// <summary>
    /// The streak is left as it is here; BeginKickMode resets it when the next session starts.
    /// </summary>
    public virtual void EndKickMode()
    {
        GAME.GoToMainMenu();
    }

    public virtual void UpdateKickScoreGUI()
    {
        // Shows text such as "Streak: 4" and "Best: 9".
        GUI.txtKickModeStreak.text = "Streak: " + OWNER.kickModeStreak;
        GUI.txtKickModeBest.text = "Best: " + OWNER.kickModeBest;
    }
    public virtual void Main()
    {
        // no-op
    }
}
