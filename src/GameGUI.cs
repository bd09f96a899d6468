/*
 * Owns the legacy GUITexture and GUIText elements for every screen and switches them on and off by
 * setting gameObject.active. LateAwake must be called once, since Unity never calls it itself,
 * before anything is drawn: it measures the screen, derives the table box, picks font and material
 * tiers, scales every listed texture's pixel inset and builds the rectangles that OnGUI uses for
 * the high-score rows. Update uses the shared timer and phase string to run a two-step intro: the
 * scene text fades, then Game.GAME.GoToMainMenu is called, then the black flag fades. OnGUI draws
 * name entry and five score rows only while phase is "HIGH SCORES". The Show and Hide methods
 * toggle fixed groups of elements, and ClearGUI turns all of those groups off at once.
 */
using UnityEngine;

[System.Serializable]
public class GameGUI : MonoBehaviour	{
	/// <summary>
	/// Phase string read by Update and OnGUI. Update acts only on "MAIN MENU FLAGGED" and "MAIN
	/// MENU FADE IN", and OnGUI draws only on "HIGH SCORES". A null or unknown value matches no
	/// switch case, so nothing animates.
	/// </summary>
	public string phase;
	public string lastPhase;
	/// <summary>
	/// Seconds accumulated in Update. It is zeroed in Start and again when the flagged step ends,
	/// so the fade-in step measures from its own start.
	/// </summary>
	public float timer;
	
	/// <summary>
	/// Half the screen size in pixels. Screen.width/2 is integer division, so for a 1025-pixel-wide
	/// screen x is 512, and Mathf.Round then changes nothing.
	/// </summary>
	public Vector2 centerOfScreen;
	
	// Scaling and Dynamic Table Dimensions
	public float screenRatio;
	/// <summary>
	/// One of exactly three literals, 0.5, 0.75 or 1.0, assigned in LateAwake. The exact float
	/// equality tests that choose the font tier depend on that.
	/// </summary>
	public float pixelScaleFactor;
	/// <summary>
	/// Table box in pixels, always in a 2:3 width-to-height shape, fitted to whichever screen side
	/// limits it.
	/// </summary>
	public Vector2 tableDimensions;
	/// <summary>
	/// The four corners are pixel points around centerOfScreen with y growing upward: the top
	/// corners add to y and the bottom ones subtract.
	/// </summary>
	public Vector2 tableTopLeft;
	public Vector2 tableTopRight;
	public Vector2 tableBottomRight;
	public Vector2 tableBottomLeft;

	/// <summary>
	/// Length in seconds of the scene-text fade. The first half fades the text in and the second
	/// half fades it out.
	/// </summary>
	public float timeMainMenuFlagged;
	/// <summary>
	/// Length in seconds of the black flag fade from alpha 0.5 to 0 after the main menu is
	/// requested.
	/// </summary>
	public float timeMainMenuFadeIn;
	public GUITexture bgFlagBlack;
	public GUITexture bgFlagWhite;
	public GUIText txtSceneLoaded;
	
	// Main Menu
	public GUITexture buttonNewGame;
	public GUITexture buttonKickMode;
	public GUITexture buttonHighScores;
	public GUITexture buttonHelp;
	public GUITexture buttonMoreGames;
	public GUITexture buttonSound;
	public GUITexture buttonUpgrade;
	public GUITexture buttonJirbo;
	public GUITexture buttonQuit;
	public GUITexture bgTitle;
	public GUIText txtNewGame;
	public GUIText txtKickMode;
	public GUIText txtHighScores;
	public GUIText txtHelp;
	public GUIText txtMoreGames;
	public GUIText txtUpgrade;
	public GUIText txtSound;
	public GUIText txtJirbo;
	public GUIText txtQuit;

	// High Scores
	public GUITexture bgHighScores;
	public GUIText txtHighScoresStreak;
	public GUITexture buttonHighScoresBack;
	public GUITexture buttonHighScoresGlobals;

	// Player Name Entry
	public string stringToEdit;
	/// <summary>
	/// Stays null until the name button is tapped on a platform other than the OSX editor. After
	/// that OnGUI keeps reading its text.
	/// </summary>
	iPhoneKeyboard keyboard;
	public GUIStyle labelScoreEntry;
	public GUIStyle textFieldNameEntry;
	/// <summary>
	/// Built in LateAwake in OnGUI coordinates, where y grows downward from the top, unlike the
	/// pixel corners above.
	/// </summary>
	public Rect playerNameRect;
	/// <summary>
	/// Five rows each, one per entry of Game.OWNER.scores[0..4]. Both arrays stay null until
	/// LateAwake runs.
	/// </summary>
	public Rect[] pointsRectArray;
	public Rect[] marginRectArray;
	/// <summary>
	/// Keyboard input is cut to this length. The editor text field passes its own literal 10.
	/// </summary>
	int maxNameLength = 10;
	
	// Help Screen
	public GUITexture bgHelp;

	// One Player or Two Player
	public GUITexture buttonOnePlayer;
	public GUITexture buttonTwoPlayer;
	public GUIText txtPlayers;
	public GUIText txtPlayersOne;
	public GUIText txtPlayersTwo;

	// Match Score Markers
	public GUIText txtPlayerScoreOne;
	public GUIText txtPlayerScoreTwo;
	public GUIText txtClockQuarter; // 00:00
	public GUIText txtClockShot; // 00:00
	public GUIText txtButtonMenu;
	public GUITexture buttonMenu;
	public GUITexture miniBall;
	public GUITexture bgScorePaperMatch;

	// Kick Mode Score Markers
	public GUIText txtKickModeStreak;
	public GUIText txtKickModeBest;
	public GUITexture bgScorePaperKick;
	public GUITexture buttonMenuKickMode;
	public GUIText txtButtonMenuKickMode;

	// Pause Game Menu
	public GUITexture buttonMenuReturnToGame;
	public GUITexture buttonMenuEndGame;
	public GUIText txtMenuGamePaused;
	public GUIText txtMenuReturnToGame;
	public GUIText txtMenuEndGame;
	public GUITexture buttonMenuSureYes;
	public GUITexture buttonMenuSureNo;
	public GUIText txtMenuSureAreYouSure;
	public GUIText txtMenuSureYes;
	public GUIText txtMenuSureNo;
	public GUITexture bgModal;
	
	// Pop up alert
	public GUITexture bgPopUpAlert;
	public GUITexture bgPopUpAlertHigh;

	// AdColony Test
	public GUITexture testAd;
	
	// Using for fast text switching depending upon resolution and platform
	public Font[] jenny; // jenny[0] is used for ios normal, jenny[1] is used for android normal, jenny[3] is used for android medium, jenny[4] is used for android high, android normal is used for everything else
	/// <summary>
	/// LateAwake reads myriad and myriadMatBlack at indexes 0 to 7, so both need eight entries. The
	/// tiers use 0–3, 2–6 and 4–7.
	/// </summary>
	public Font[] myriad; // myriad[0] is used for ios normal clock match, myriad[1] is used for ios normal kick mode, myriad[2] is ios normal main menu, myriad[3] is ios normal everything else, 
	/// <summary>
	/// Only indexes 1, 3 and 4 of jennyMatBlack are read. myriadMatWhite is read at 1, 3 and 5, and
	/// myriadMatRed at 1 through 7.
	/// </summary>
	public Material[] jennyMatBlack;
	public Material[] myriadMatBlack;
	public Material[] myriadMatWhite;
	public Material[] myriadMatRed;
	
	/// <summary>
	/// Empty and virtual, so a subclass can override it. All setup is in LateAwake.
	/// </summary>
	public virtual void Awake ()	{
		
	}
	
	// Layout GUI
	public virtual void LateAwake()	{
		// Finish transition from flag to main menu
		bgFlagBlack.gameObject.active = true;
		txtSceneLoaded.gameObject.active = true;
		bgFlagWhite.gameObject.active = false;

		// Screen^
		centerOfScreen = new Vector2(Mathf.Round(Screen.width/2), Mathf.Round(Screen.height/2) );
		// Before, I was trying to make sure that the table aspect ratio lined up perfectly with the real aspect ratio of the capture devices
		// but in the end it was too much hassle to try to make a make table dimensions constant so I just went with a ratio instead
		screenRatio = Screen.height*1f / Screen.width*1f;

		// Scale factor for pixel based units
		if (Screen.width < 400)
			pixelScaleFactor = 0.5f;
		else if (Screen.width < 560)
			pixelScaleFactor = 0.75f;
		else
			pixelScaleFactor = 1.0f;
		
		// Make sure that the long side is in the right dimensional order
		if ((Screen.width/2) < (Screen.height/3))	{
			Game.CAMERAS.flyCam.camera.fieldOfView = 31.0918f * screenRatio + 13.3622f; // about 28.0300437923
			tableDimensions = new Vector2( Mathf.Round(Screen.width), Mathf.Round((Screen.width*3)/2) );
		}
		else	{
			// Screens at 2:3 or wider take the full height with width two thirds of it. For
			// 640x960, 320 < 320 fails, so the table is 640x960 with a 60-degree view.
			Game.CAMERAS.flyCam.camera.fieldOfView = 60.0f;
			tableDimensions = new Vector2( Mathf.Round((Screen.height*2)/3), Mathf.Round(Screen.height) );
		}
		// Construct screen shape using tables dimensions
		tableTopLeft = 		new Vector2(Mathf.Round(centerOfScreen.x - (tableDimensions.x/2)), Mathf.Round(centerOfScreen.y + (tableDimensions.y/2.54f)) );
		tableTopRight = 	new Vector2(Mathf.Round(centerOfScreen.x + (tableDimensions.x/2)), Mathf.Round(centerOfScreen.y + (tableDimensions.y/2.54f)) );
		tableBottomRight = 	new Vector2(Mathf.Round(centerOfScreen.x + (tableDimensions.x/2)), Mathf.Round(centerOfScreen.y - (tableDimensions.y/2.54f)) );
		tableBottomLeft = 	new Vector2(Mathf.Round(centerOfScreen.x - (tableDimensions.x/2)), Mathf.Round(centerOfScreen.y - (tableDimensions.y/2.54f)) );
		
		// Scale stuff based on resolution
		GuiButton gb = null; // Reusable button variable
		// The three tier branches assign the same elements and differ only in array index. An
		// element added to one branch needs its counterpart in the other two, or it keeps its
		// authored font on those screens.
		if (pixelScaleFactor == 0.5f)	{ // Normal
			labelScoreEntry.font 			= jenny[0];
			textFieldNameEntry.font 		= jenny[1];
			txtHighScoresStreak.font 		= jenny[1];
			txtHighScoresStreak.material 	= jennyMatBlack[1];
			txtPlayers.font = myriad[3];
			txtPlayers.material = myriadMatBlack[3];
			txtMenuGamePaused.font = myriad[3];
			txtMenuGamePaused.material = myriadMatBlack[3];
			txtMenuSureAreYouSure.font = myriad[3];
			txtMenuSureAreYouSure.material = myriadMatBlack[3];

			txtPlayerScoreOne.font = myriad[1];
			txtPlayerScoreOne.material = myriadMatWhite[1];
			txtPlayerScoreTwo.font = myriad[1];
			txtPlayerScoreTwo.material = myriadMatWhite[1];

			txtKickModeStreak.font = myriad[1];
			txtKickModeStreak.material = myriadMatBlack[1];
			txtKickModeBest.font = myriad[1];
			txtKickModeBest.material = myriadMatBlack[1];

			txtClockQuarter.font = myriad[0];
			txtClockQuarter.material = myriadMatBlack[0];
			txtClockShot.font = myriad[0];
			txtClockShot.material = myriadMatBlack[0];

			txtButtonMenu.font 	= myriad[1];
			gb = (GuiButton)buttonMenu.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[1];
			gb.downFontMat 		= myriadMatRed[1];

			txtButtonMenuKickMode.font 	= myriad[1];
			gb = (GuiButton)buttonMenuKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[1];
			gb.downFontMat 		= myriadMatRed[1];

			txtHelp.font 	= myriad[2];
			gb 				= (GuiButton)buttonHelp.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtMoreGames.font = myriad[2];
			gb 				= (GuiButton)buttonMoreGames.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtUpgrade.font = myriad[2];
			gb 				= (GuiButton)buttonUpgrade.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtSound.font 	= myriad[2];
			gb 				= (GuiButton)buttonSound.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtJirbo.font 	= myriad[2];
			gb 				= (GuiButton)buttonJirbo.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtQuit.font 	= myriad[2];
			gb 				= (GuiButton)buttonQuit.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[2];
			gb.downFontMat 	= myriadMatRed[2];
			txtNewGame.font 	= myriad[3];
			gb 					= (GuiButton)buttonNewGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];
			txtKickMode.font 	= myriad[3];
			gb 					= (GuiButton)buttonKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];
			txtHighScores.font 	= myriad[3];
			gb 					= (GuiButton)buttonHighScores.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];
			txtPlayersOne.font 	= myriad[3];
			gb 					= (GuiButton)buttonOnePlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];
			txtPlayersTwo.font 	= myriad[3];
			gb 					= (GuiButton)buttonTwoPlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];
			
			txtMenuReturnToGame.font 	= myriad[3];
			gb 							= (GuiButton)buttonMenuReturnToGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[3];
			gb.downFontMat 				= myriadMatRed[3];
			txtMenuEndGame.font 		= myriad[3];
			gb 							= (GuiButton)buttonMenuEndGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[3];
			gb.downFontMat 				= myriadMatRed[3];
			txtMenuSureYes.font 		= myriad[3];
			gb 							= (GuiButton)buttonMenuSureYes.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[3];
			gb.downFontMat 				= myriadMatRed[3];
			txtMenuSureNo.font 			= myriad[3];
			gb 							= (GuiButton)buttonMenuSureNo.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[3];
			gb.downFontMat 				= myriadMatRed[3];
		}
		else if (pixelScaleFactor == 0.75f)	{ // Medium
			labelScoreEntry.font 			= jenny[1];
			textFieldNameEntry.font 		= jenny[3];
			txtHighScoresStreak.font 		= jenny[3];
			txtHighScoresStreak.material 	= jennyMatBlack[3];
			txtPlayers.font = myriad[6];
			txtPlayers.material = myriadMatBlack[6];
			txtMenuGamePaused.font = myriad[6];
			txtMenuGamePaused.material = myriadMatBlack[6];
			txtMenuSureAreYouSure.font = myriad[6];
			txtMenuSureAreYouSure.material = myriadMatBlack[6];

			txtPlayerScoreOne.font = myriad[3];
			txtPlayerScoreOne.material = myriadMatWhite[3];
			txtPlayerScoreTwo.font = myriad[3];
			txtPlayerScoreTwo.material = myriadMatWhite[3];

			txtKickModeStreak.font = myriad[3];
			txtKickModeStreak.material = myriadMatBlack[3];
			txtKickModeBest.font = myriad[3];
			txtKickModeBest.material = myriadMatBlack[3];

			txtClockQuarter.font = myriad[2];
			txtClockQuarter.material = myriadMatBlack[2];
			txtClockShot.font = myriad[2];
			txtClockShot.material = myriadMatBlack[2];

			txtButtonMenu.font 	= myriad[3];
			gb = (GuiButton)buttonMenu.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];

			txtButtonMenuKickMode.font 	= myriad[3];
			gb = (GuiButton)buttonMenuKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[3];
			gb.downFontMat 		= myriadMatRed[3];

			txtHelp.font 	= myriad[4];
			gb 				= (GuiButton)buttonHelp.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtMoreGames.font = myriad[4];
			gb 				= (GuiButton)buttonMoreGames.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtUpgrade.font = myriad[4];
			gb 				= (GuiButton)buttonUpgrade.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtSound.font 	= myriad[4];
			gb 				= (GuiButton)buttonSound.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtJirbo.font 	= myriad[4];
			gb 				= (GuiButton)buttonJirbo.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtQuit.font 	= myriad[4];
			gb 				= (GuiButton)buttonQuit.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[4];
			gb.downFontMat 	= myriadMatRed[4];
			txtNewGame.font 	= myriad[6];
			gb 					= (GuiButton)buttonNewGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[6];
			gb.downFontMat 		= myriadMatRed[6];
			txtKickMode.font 	= myriad[6];
			gb 					= (GuiButton)buttonKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[6];
			gb.downFontMat 		= myriadMatRed[6];
			txtHighScores.font 	= myriad[6];
			gb 					= (GuiButton)buttonHighScores.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[6];
			gb.downFontMat 		= myriadMatRed[6];
			txtPlayersOne.font 	= myriad[6];
			gb 					= (GuiButton)buttonOnePlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[6];
			gb.downFontMat 		= myriadMatRed[6];
			txtPlayersTwo.font 	= myriad[6];
			gb 					= (GuiButton)buttonTwoPlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[6];
			gb.downFontMat 		= myriadMatRed[6];
			
			txtMenuReturnToGame.font 	= myriad[6];
			gb 							= (GuiButton)buttonMenuReturnToGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[6];
			gb.downFontMat 				= myriadMatRed[6];
			txtMenuEndGame.font 		= myriad[6];
			gb 							= (GuiButton)buttonMenuEndGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[6];
			gb.downFontMat 				= myriadMatRed[6];
			txtMenuSureYes.font 		= myriad[6];
			gb 							= (GuiButton)buttonMenuSureYes.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[6];
			gb.downFontMat 				= myriadMatRed[6];
			txtMenuSureNo.font 			= myriad[6];
			gb 							= (GuiButton)buttonMenuSureNo.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[6];
			gb.downFontMat 				= myriadMatRed[6];
		}
		else	{ // High
			labelScoreEntry.font 			= jenny[2];
			textFieldNameEntry.font 		= jenny[4];
			txtHighScoresStreak.font 		= jenny[4];
			txtHighScoresStreak.material 	= jennyMatBlack[4];
			txtPlayers.font = myriad[7];
			txtPlayers.material = myriadMatBlack[7];
			txtMenuGamePaused.font = myriad[7];
			txtMenuGamePaused.material = myriadMatBlack[7];
			txtMenuSureAreYouSure.font = myriad[7];
			txtMenuSureAreYouSure.material = myriadMatBlack[7];

			txtPlayerScoreOne.font = myriad[5];
			txtPlayerScoreOne.material = myriadMatWhite[5];
			txtPlayerScoreTwo.font = myriad[5];
			txtPlayerScoreTwo.material = myriadMatWhite[5];

			txtKickModeStreak.font = myriad[5];
			txtKickModeStreak.material = myriadMatBlack[5];
			txtKickModeBest.font = myriad[5];
			txtKickModeBest.material = myriadMatBlack[5];

			txtClockQuarter.font = myriad[4];
			txtClockQuarter.material = myriadMatBlack[4];
			txtClockShot.font = myriad[4];
			txtClockShot.material = myriadMatBlack[4];

			txtButtonMenu.font 	= myriad[5];
			gb = (GuiButton)buttonMenu.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[5];
			gb.downFontMat 		= myriadMatRed[5];

			txtButtonMenuKickMode.font 	= myriad[5];
			gb = (GuiButton)buttonMenuKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[5];
			gb.downFontMat 		= myriadMatRed[5];

			txtHelp.font 	= myriad[6];
			gb 				= (GuiButton)buttonHelp.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtMoreGames.font = myriad[6];
			gb 				= (GuiButton)buttonMoreGames.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtUpgrade.font = myriad[6];
			gb 				= (GuiButton)buttonUpgrade.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtSound.font 	= myriad[6];
			gb 				= (GuiButton)buttonSound.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtJirbo.font 	= myriad[6];
			gb 				= (GuiButton)buttonJirbo.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtQuit.font 	= myriad[6];
			gb 				= (GuiButton)buttonQuit.GetComponent(typeof(GuiButton));
			gb.upFontMat 	= myriadMatBlack[6];
			gb.downFontMat 	= myriadMatRed[6];
			txtNewGame.font 	= myriad[7];
			gb 					= (GuiButton)buttonNewGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[7];
			gb.downFontMat 		= myriadMatRed[7];
			txtKickMode.font 	= myriad[7];
			gb 					= (GuiButton)buttonKickMode.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[7];
			gb.downFontMat 		= myriadMatRed[7];
			txtHighScores.font 	= myriad[7];
			gb 					= (GuiButton)buttonHighScores.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[7];
			gb.downFontMat 		= myriadMatRed[7];
			txtPlayersOne.font 	= myriad[7];
			gb 					= (GuiButton)buttonOnePlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[7];
			gb.downFontMat 		= myriadMatRed[7];
			txtPlayersTwo.font 	= myriad[7];
			gb 					= (GuiButton)buttonTwoPlayer.GetComponent(typeof(GuiButton));
			gb.upFontMat 		= myriadMatBlack[7];
			gb.downFontMat 		= myriadMatRed[7];
			
			txtMenuReturnToGame.font 	= myriad[7];
			gb 							= (GuiButton)buttonMenuReturnToGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[7];
			gb.downFontMat 				= myriadMatRed[7];
			txtMenuEndGame.font 		= myriad[7];
			gb 							= (GuiButton)buttonMenuEndGame.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[7];
			gb.downFontMat 				= myriadMatRed[7];
			txtMenuSureYes.font 		= myriad[7];
			gb 							= (GuiButton)buttonMenuSureYes.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[7];
			gb.downFontMat 				= myriadMatRed[7];
			txtMenuSureNo.font 			= myriad[7];
			gb 							= (GuiButton)buttonMenuSureNo.GetComponent(typeof(GuiButton));
			gb.upFontMat 				= myriadMatBlack[7];
			gb.downFontMat 				= myriadMatRed[7];
		}
		
		// Scale GUI
		// Put every type of button texture in an array
		GUITexture[] allGuiButtons = new GUITexture[] 
		{
		buttonNewGame, buttonKickMode, buttonHighScores, buttonHelp, buttonMoreGames, buttonSound, buttonUpgrade, buttonJirbo, buttonQuit, bgTitle,

		bgHelp,

		bgHighScores,

		bgModal,
		
		bgScorePaperKick,
		bgScorePaperMatch,

		bgPopUpAlertHigh, bgPopUpAlert, 
		
		buttonHighScoresBack, buttonHighScoresGlobals,

		buttonMenuKickMode, buttonMenu,
		
		buttonOnePlayer, buttonTwoPlayer,
		
		buttonMenuReturnToGame, buttonMenuEndGame, buttonMenuSureYes, buttonMenuSureNo
		};
		// Scale all of them
		for (int i=0;i<allGuiButtons.Length;i++)
		{
			// pixelInset is a struct copy, so each field is changed on a local Rect and written
			// back. Example at 0.5: (-128,-32,256,64) becomes (-64,-16,128,32).
			float newWidth = allGuiButtons[i].pixelInset.width * pixelScaleFactor;
			Rect r = allGuiButtons[i].pixelInset;
			r.width = newWidth;
			allGuiButtons[i].pixelInset = r;
			
			float newHeight = allGuiButtons[i].pixelInset.height * pixelScaleFactor;
			r = allGuiButtons[i].pixelInset;
			r.height = newHeight;
			allGuiButtons[i].pixelInset = r;
			
			float newPixelX = allGuiButtons[i].pixelInset.x * pixelScaleFactor;
			r = allGuiButtons[i].pixelInset;
			r.x = newPixelX;
			allGuiButtons[i].pixelInset = r;
			
			float newPixelY = allGuiButtons[i].pixelInset.y * pixelScaleFactor;
			r = allGuiButtons[i].pixelInset;
			r.y = newPixelY;
			allGuiButtons[i].pixelInset = r;
		}
		
		// These run after the scaling loop because PlaceMenuButtonAtLeft writes inset.x from a
		// fresh formula. Running it earlier would let the loop multiply that x a second time.
		PlaceMatchScoreBoxAtTop();
		PlaceMenuButtonAtLeft();
		// Scores are anchored to opposite corners. With factor 1 and corners at (0,95) and
		// (320,473), player one sits at (6,103) and player two at (310,465).
		txtPlayerScoreOne.pixelOffset 	= new Vector2(tableBottomLeft.x + 6 * pixelScaleFactor, tableBottomLeft.y + 8 * pixelScaleFactor);
		txtPlayerScoreTwo.pixelOffset 	= new Vector2(tableTopRight.x - 10 * pixelScaleFactor, tableTopRight.y - 8 * pixelScaleFactor);

		// miniBall must carry a MiniBall component. SetPositions runs after the corners and
		// scaling are final.
		MiniBall mb = (MiniBall)miniBall.GetComponent(typeof(MiniBall));
		mb.SetPositions();
		
		// High Scores Label
		playerNameRect = new Rect(centerOfScreen.x - (70 * pixelScaleFactor), centerOfScreen.y - (328 * pixelScaleFactor), 	360 * pixelScaleFactor, 100 * pixelScaleFactor);

		// Row i lies at center.y + (26+17i)*2*factor, so the spacing is 34*factor: 34 pixels at
		// 1.0 and 17 at 0.5. With center y 480 at 1.0, rows run from 532 to 668.
		float pointsMagicTopOffset = 26;	// Multiplied by 2 * pixelScaleFactor
		// Points labels start 264*factor left of center and margin labels 20*factor right of it.
		// Both are 240*factor wide.
		float pointsMagicXOffset = -264; 	// Multiplied by pixelScaleFactor
		float marginMagicXOffset  = 20;		// Multiplied by pixelScaleFactor 
		pointsRectArray = new Rect[5]; // Leaving a 34 pixel difference from one point to the other in any resolution
		pointsRectArray[0] = new Rect(	centerOfScreen.x + (pointsMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*0)) * 2 * pixelScaleFactor), 	240 						* pixelScaleFactor, 100 * pixelScaleFactor);
		pointsRectArray[1] = new Rect(	centerOfScreen.x + (pointsMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*1)) * 2 * pixelScaleFactor), 	240 						* pixelScaleFactor, 100 * pixelScaleFactor);
		pointsRectArray[2] = new Rect(	centerOfScreen.x + (pointsMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*2)) * 2 * pixelScaleFactor), 	240 						* pixelScaleFactor, 100 * pixelScaleFactor);
		pointsRectArray[3] = new Rect(	centerOfScreen.x + (pointsMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*3)) * 2 * pixelScaleFactor), 	240 						* pixelScaleFactor, 100 * pixelScaleFactor);
		pointsRectArray[4] = new Rect(	centerOfScreen.x + (pointsMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*4)) * 2 * pixelScaleFactor), 	240 						* pixelScaleFactor, 100 * pixelScaleFactor);
		marginRectArray = new Rect[5];
		marginRectArray[0] = new Rect(	centerOfScreen.x + (marginMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*0)) * 2 * pixelScaleFactor), 	240 * pixelScaleFactor, 100 * pixelScaleFactor);
		marginRectArray[1] = new Rect(	centerOfScreen.x + (marginMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*1)) * 2 * pixelScaleFactor), 	240 * pixelScaleFactor, 100 * pixelScaleFactor);
		marginRectArray[2] = new Rect(	centerOfScreen.x + (marginMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*2)) * 2 * pixelScaleFactor), 	240 * pixelScaleFactor, 100 * pixelScaleFactor);
		marginRectArray[3] = new Rect(	centerOfScreen.x + (marginMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*3)) * 2 * pixelScaleFactor), 	240 * pixelScaleFactor, 100 * pixelScaleFactor);
		marginRectArray[4] = new Rect(	centerOfScreen.x + (marginMagicXOffset * pixelScaleFactor), centerOfScreen.y + ( (pointsMagicTopOffset + (17*4)) * 2 * pixelScaleFactor), 	240 * pixelScaleFactor, 100 * pixelScaleFactor);
	}
	
	/// <summary>
	/// Deactivates the menu, high-score, help, player-choice, match, kick-mode, pause, confirm,
	/// alert and modal elements. The flag backgrounds, txtSceneLoaded and testAd are left as they
	/// are.
	/// </summary>
	public virtual void ClearGUI()	{
		// Main Menu
		buttonNewGame.gameObject.active = false;
		buttonKickMode.gameObject.active = false;
		buttonHighScores.gameObject.active = false;
		buttonHelp.gameObject.active = false;
		buttonMoreGames.gameObject.active = false;
		buttonSound.gameObject.active = false;
		buttonUpgrade.gameObject.active = false;
		buttonJirbo.gameObject.active = false;
		buttonQuit.gameObject.active = false;
		bgTitle.gameObject.active = false;
		txtNewGame.gameObject.active = false;
		txtKickMode.gameObject.active = false;
		txtHighScores.gameObject.active = false;
		txtHelp.gameObject.active = false;
		txtMoreGames.gameObject.active = false;
		txtUpgrade.gameObject.active = false;
		txtSound.gameObject.active = false;
		txtJirbo.gameObject.active = false;
		txtQuit.gameObject.active = false;
		
		// High Scores
		bgHighScores.gameObject.active = false;
		txtHighScoresStreak.gameObject.active = false;
		buttonHighScoresBack.gameObject.active = false;
		buttonHighScoresGlobals.gameObject.active = false;
		
		// Help Screen
		bgHelp.gameObject.active = false;
		
		// One or Two Players
		buttonOnePlayer.gameObject.active = false;
		buttonTwoPlayer.gameObject.active = false;
		txtPlayers.gameObject.active = false;
		txtPlayersOne.gameObject.active = false;
		txtPlayersTwo.gameObject.active = false;
		
		txtPlayerScoreOne.gameObject.active = false;
		txtPlayerScoreTwo.gameObject.active = false;
		txtButtonMenu.gameObject.active = false;
		buttonMenu.gameObject.active = false;
		
		txtClockQuarter.gameObject.active = false;
		txtClockShot.gameObject.active = false;
		
		miniBall.gameObject.active = false;
		bgScorePaperMatch.gameObject.active = false;

		txtKickModeStreak.gameObject.active = false;
		txtKickModeBest.gameObject.active = false;
		bgScorePaperKick.gameObject.active = false;

		// Kick Mode Menu Button
		buttonMenuKickMode.gameObject.active = false;
		txtButtonMenuKickMode.gameObject.active = false;
		
		// Pause Game Menu
		buttonMenuReturnToGame.gameObject.active = false;
		buttonMenuEndGame.gameObject.active = false;
		
		txtMenuGamePaused.gameObject.active = false;
		txtMenuReturnToGame.gameObject.active = false;
		txtMenuEndGame.gameObject.active = false;

		buttonMenuSureYes.gameObject.active = false;
		buttonMenuSureNo.gameObject.active = false;
		
		txtMenuSureAreYouSure.gameObject.active = false;
		txtMenuSureYes.gameObject.active = false;
		txtMenuSureNo.gameObject.active = false;
		
		bgPopUpAlert.gameObject.active = false;
		bgPopUpAlertHigh.gameObject.active = false;
		
		bgModal.gameObject.active = false;
	}
	
	public virtual void Start ()	{
		timer = 0;
	}
	
	/// <summary>
	/// Advances the timer every frame, whatever the phase, and steps through the intro fade by
	/// phase.
	/// </summary>
	public virtual void Update()	{
		timer += Time.deltaTime;
		
		switch (phase)	{
		case "MAIN MENU FLAGGED":
			// First half of the flagged step. Alpha rises from 0 to 1 with smoothing over
			// timeMainMenuFlagged/2 seconds.
			if (timer <= timeMainMenuFlagged / 2)	{
				float _lerpUpOne = Mathf.SmoothStep(0,1,(timer/(timeMainMenuFlagged / 2)));
				Color c1 = txtSceneLoaded.material.color;
				c1.a = _lerpUpOne;
				txtSceneLoaded.material.color = c1;
			}
			else if (timer <= timeMainMenuFlagged)	{
				// Second half. With t = timer/timeMainMenuFlagged between 0.5 and 1,
				// SmoothStep(3,0,t) falls from 1.5 to 0. Alpha stays fully opaque until the value
				// drops below 1, then fades out.
				float _lerpDownOne = Mathf.SmoothStep(3.0f,0,(timer/timeMainMenuFlagged));
				Color c2 = txtSceneLoaded.material.color;
				c2.a = _lerpDownOne;
				txtSceneLoaded.material.color = c2;
			}
			else	{
				// Resets the timer for the next step. The material alpha goes back to 1 after
				// hiding, so the text is not left transparent if it is shown again.
				timer = 0;
				txtSceneLoaded.gameObject.active = false;
				float alphaNum7 = 1.0f;
				Color c7 = txtSceneLoaded.material.color;
				c7.a = alphaNum7;
				txtSceneLoaded.material.color = c7;
				
				Game.GAME.GoToMainMenu();
				
				phase = "MAIN MENU FADE IN";
			}
			break;
		case "MAIN MENU FADE IN":
			if (timer <= timeMainMenuFadeIn) {
				// Fades the black flag from alpha 0.5 to 0. A zero duration skips straight to the
				// else branch once any frame time has passed.
				float _lerpDownTwo = Mathf.SmoothStep(0.5f,0,(timer/timeMainMenuFadeIn));
				Color c3 = bgFlagBlack.color; 
				c3.a = _lerpDownTwo;
				bgFlagBlack.color = c3;
			}
			else {
				// Restores alpha 0.5 after hiding so a later showing starts at the same darkness.
				// After this, phase "MAIN MENU" matches no case and the timer only keeps counting.
				bgFlagBlack.gameObject.active = false;
				float alphaNum7 = 0.5f;
				Color c7 = bgFlagBlack.color;
				c7.a = alphaNum7;
				bgFlagBlack.color = c7;
				
				phase = "MAIN MENU";
			}
		break;
		}
	}
	
	/// <summary>
	/// Unity may call this several times per frame, once per GUI event, so the name is pushed to
	/// Game.OWNER on each call while in the high-score phase.
	/// </summary>
	public virtual void OnGUI()	{
		// Enter Name
		if (phase != "HIGH SCORES") return;
		
		// Any platform except the OSX editor, including other editors, takes the on-screen
		// keyboard path.
		if (Application.platform != RuntimePlatform.OSXEditor)	{ // Not in the editor
			if (GUI.Button(playerNameRect,stringToEdit,textFieldNameEntry))	{
				keyboard = iPhoneKeyboard.Open(stringToEdit, iPhoneKeyboardType.Default, false, false, false, true, "Player");
			}
			// Make sure we don't pass a null keyboard obj
			if (keyboard != null)   {
				// Check to see if max length is longer than nameLength variable
				if (keyboard.text.Length > maxNameLength)	{	
					// Remove(10, length-10) keeps the first ten characters, so 13 letters become
					// 10. Writing back to keyboard.text keeps the open keyboard showing the
					// shortened text.
					keyboard.text = keyboard.text.Remove(maxNameLength,keyboard.text.Length - maxNameLength); // Remove all letters in a string after start
				}
				stringToEdit = keyboard.text;
				Game.OWNER.SetName(stringToEdit);
			}
		} else {
			stringToEdit = GUI.TextField(playerNameRect,stringToEdit,10,textFieldNameEntry);
			Game.OWNER.SetName(stringToEdit);
		}
		
		// Set point text
		GUI.Label(pointsRectArray[0],"" + Game.OWNER.scores[0].points,labelScoreEntry);
		GUI.Label(pointsRectArray[1],"" + Game.OWNER.scores[1].points,labelScoreEntry);
		GUI.Label(pointsRectArray[2],"" + Game.OWNER.scores[2].points,labelScoreEntry);
		GUI.Label(pointsRectArray[3],"" + Game.OWNER.scores[3].points,labelScoreEntry);
		GUI.Label(pointsRectArray[4],"" + Game.OWNER.scores[4].points,labelScoreEntry);
		
		GUI.Label(marginRectArray[0],"" + Game.OWNER.scores[0].margin,labelScoreEntry);
		GUI.Label(marginRectArray[1],"" + Game.OWNER.scores[1].margin,labelScoreEntry);
		GUI.Label(marginRectArray[2],"" + Game.OWNER.scores[2].margin,labelScoreEntry);
		GUI.Label(marginRectArray[3],"" + Game.OWNER.scores[3].margin,labelScoreEntry);
		GUI.Label(marginRectArray[4],"" + Game.OWNER.scores[4].margin,labelScoreEntry);
	}

	/// <summary>
	/// Only activates and never hides anything, so elements of another screen that are still on
	/// stay on. The base buttons appear on every platform.
	/// </summary>
	public virtual void ShowMainMenu()	{ // Turns on Main Menu
		bgTitle.gameObject.active = true;
		buttonNewGame.gameObject.active = true;
		buttonKickMode.gameObject.active = true;
		buttonHighScores.gameObject.active = true;
		buttonHelp.gameObject.active = true;
		buttonSound.gameObject.active = true;
		txtNewGame.gameObject.active = true;
		txtKickMode.gameObject.active = true;
		txtHighScores.gameObject.active = true;
		txtHelp.gameObject.active = true;
		txtSound.gameObject.active = true;
		
		// Non-Android platforms get More Games, plus Upgrade when Game.VERSION is "FREE" or Jirbo
		// when it is "PAID". Any other version string shows neither.
		if (Application.platform != RuntimePlatform.Android)	{ // Don't turn on More Games if on Android
			buttonMoreGames.gameObject.active = true;
			txtMoreGames.gameObject.active = true;
			
			if (Game.VERSION == "FREE")	{ // if is a FREE version, turn on Upgrade button
				buttonUpgrade.gameObject.active = true;
				txtUpgrade.gameObject.active = true;
			}
			else if (Game.VERSION == "PAID")	{ // if is in PAID version, turn on Jirbo button
				buttonJirbo.gameObject.active = true;
				txtJirbo.gameObject.active = true;
			}
		}
		
		// Only Android gets the Quit button.
		if (Application.platform == RuntimePlatform.Android)	{ // Android only
			buttonQuit.gameObject.active = true;
			txtQuit.gameObject.active = true;
		}
		
	}
	/// <summary>
	/// Turns on only the background and buttons. The name field and score rows come from OnGUI once
	/// phase is "HIGH SCORES".
	/// </summary>
	public virtual void ShowHighScores()	{ // Turns on High Scores
		bgHighScores.gameObject.active = true;
		txtHighScoresStreak.gameObject.active = true;
		buttonHighScoresBack.gameObject.active = true;
		if (Application.platform != RuntimePlatform.Android)	{
			// Don't turn on Global High Scores if on Android
			buttonHighScoresGlobals.gameObject.active = true;
		}
		
	}
	
	/// <summary>
	/// Uses buttonHighScoresBack as this screen's back button as well.
	/// </summary>
	public virtual void ShowHelp()	{ // Turns on Help Screen
		bgHelp.gameObject.active = true;
		buttonHighScoresBack.gameObject.active = true;
	}
	
	/// <summary>
	/// bgModal is shared by the player choice, pause and confirm popups. Each Hide for pause or
	/// confirm turns it off, so switching between them must hide first and then show, or the
	/// backdrop is lost.
	/// </summary>
	public virtual void ShowChoosePlayersMenu()	{
		bgModal.gameObject.active = true;
		buttonOnePlayer.gameObject.active = true;
		buttonTwoPlayer.gameObject.active = true;
		txtPlayers.gameObject.active = true;
		txtPlayersOne.gameObject.active = true;
		txtPlayersTwo.gameObject.active = true;
	}
	
	/// <summary>
	/// Covers the same objects as ShowMenuButton and ShowScoreBox together, plus both player scores
	/// and miniBall.
	/// </summary>
	public virtual void ShowMatchGUI()	{ // Turns on Match GUI
		txtPlayerScoreOne.gameObject.active = true;
		txtPlayerScoreTwo.gameObject.active = true;
		txtButtonMenu.gameObject.active = true;
		buttonMenu.gameObject.active = true;
		
		txtClockQuarter.gameObject.active = true;
		txtClockShot.gameObject.active = true;
		
		bgScorePaperMatch.gameObject.active = true;
		
		miniBall.gameObject.active = true;
	}
	
	/// <summary>
	/// Toggles the same two objects as ShowMenuButtonKickMode.
	/// </summary>
	public virtual void ShowMatchKickGUI()	{ // Turns on the Kick Mode Menu Button
		txtButtonMenuKickMode.gameObject.active = true;
		buttonMenuKickMode.gameObject.active = true;
	}
	
	public virtual void HideMatchKickGUI()	{ // Turns off the Kick Mode Menu Button
		txtButtonMenuKickMode.gameObject.active = false;
		buttonMenuKickMode.gameObject.active = false;
	}
	
	/// <summary>
	/// Covers the same objects as ShowMenuButtonKickMode plus ShowKickModeScore.
	/// </summary>
	public virtual void ShowKickModeGUI()	{ // Turns on Kick Mode GUI
		txtButtonMenuKickMode.gameObject.active = true;
		buttonMenuKickMode.gameObject.active = true;
		txtKickModeStreak.gameObject.active = true;
		txtKickModeBest.gameObject.active = true;
		bgScorePaperKick.gameObject.active = true;
	}
	
	public virtual void ShowPauseGUI()	{ // Turns on Pause Game Menu
		bgModal.gameObject.active = true;
		buttonMenuReturnToGame.gameObject.active = true;
		buttonMenuEndGame.gameObject.active = true;
		txtMenuGamePaused.gameObject.active = true;
		txtMenuReturnToGame.gameObject.active = true;
		txtMenuEndGame.gameObject.active = true;
	}
	
	public virtual void HidePauseGUI()	{ // Turns off Pause Game Menu
		bgModal.gameObject.active = false;
		buttonMenuReturnToGame.gameObject.active = false;
		buttonMenuEndGame.gameObject.active = false;
		txtMenuGamePaused.gameObject.active = false;
		txtMenuReturnToGame.gameObject.active = false;
		txtMenuEndGame.gameObject.active = false;
	}
	
	public virtual void ShowAreYouSureGUI()	{ // Turns on Are You Sure Menu
		bgModal.gameObject.active = true;
		buttonMenuSureYes.gameObject.active = true;
		buttonMenuSureNo.gameObject.active = true;
		txtMenuSureAreYouSure.gameObject.active = true;
		txtMenuSureYes.gameObject.active = true;
		txtMenuSureNo.gameObject.active = true;
	}
	
	public virtual void HideAreYouSureGUI()	{ // Turns off Are You Sure Menu
		bgModal.gameObject.active = false;
		buttonMenuSureYes.gameObject.active = false;
		buttonMenuSureNo.gameObject.active = false;
		txtMenuSureAreYouSure.gameObject.active = false;
		txtMenuSureYes.gameObject.active = false;
		txtMenuSureNo.gameObject.active = false;
	}
	
	public virtual void ShowMenuButton()	{ // Turns on the Menu Button associated with the Match
		buttonMenu.gameObject.active = true;
		txtButtonMenu.gameObject.active = true;
	}
	
	public virtual void HideMenuButton()	{ // Turns off the Menu Button associated with the Match
		buttonMenu.gameObject.active = false;
		txtButtonMenu.gameObject.active = false;
	}
	
	public virtual void ShowScoreBox()	{ // Turns on the Score Box associated with the Match
		txtClockQuarter.gameObject.active = true;
		txtClockShot.gameObject.active = true;
		bgScorePaperMatch.gameObject.active = true;
	}
	
	public virtual void HideScoreBox()	{ // Turns off the Score Box associated with the Match
		txtClockQuarter.gameObject.active = false;
		txtClockShot.gameObject.active = false;
		bgScorePaperMatch.gameObject.active = false;
	}
	
	public virtual void ShowMenuButtonKickMode()	{ // Turns on the Menu Button associated with the Kick Mode
		buttonMenuKickMode.gameObject.active = true;
		txtButtonMenuKickMode.gameObject.active = true;
	}
	
	public virtual void HideMenuButtonKickMode()	{ // Turns off the Menu Button associated with the Kick Mode
		buttonMenuKickMode.gameObject.active = false;
		txtButtonMenuKickMode.gameObject.active = false;
	}
	
	public virtual void ShowKickModeScore()	{ // Turns on the Score associated with the Kick Mode
		txtKickModeStreak.gameObject.active = true;
		txtKickModeBest.gameObject.active = true;
		bgScorePaperKick.gameObject.active = true;
	}
	
	public virtual void HideKickModeScore()	{ // Turns off the Score associated with the Kick Mode
		txtKickModeStreak.gameObject.active = false;
		txtKickModeBest.gameObject.active = false;
		bgScorePaperKick.gameObject.active = false;
	}

	/// <summary>
	/// For these legacy GUI elements, transform x and y are viewport fractions from 0 to 1. The
	/// quarter clock is set above the shot clock with the paper roughly midway between them, and z
	/// is kept.
	/// </summary>
	public virtual void PlaceMatchScoreBoxAtTop()	{
		Vector3 p = txtClockShot.transform.position;
		p.x 	= 0.18125f;
		txtClockShot.transform.position = p;
		p = txtClockShot.transform.position;
		p.y 	= 0.803f;
		txtClockShot.transform.position = p;
		
		p = txtClockQuarter.transform.position;
		p.x 	= 0.18125f;
		txtClockQuarter.transform.position = p;
		p = txtClockQuarter.transform.position;
		p.y 	= 0.83f;
		txtClockQuarter.transform.position = p;
		
		p = bgScorePaperMatch.transform.position;
		p.x 	= 0.18125f;
		bgScorePaperMatch.transform.position = p;
		p = bgScorePaperMatch.transform.position;
		p.y 	= 0.8166667f;
		bgScorePaperMatch.transform.position = p;
	}
	
	/// <summary>
	/// x mirrors the top layout across the screen's vertical center (0.18125 + 0.81875 = 1). The
	/// quarter clock still sits above the shot clock, near the bottom.
	/// </summary>
	public virtual void PlaceMatchScoreBoxAtBottom()	{
		Vector3 p = txtClockShot.transform.position;
		p.x 	= 0.81875f;
		txtClockShot.transform.position = p;
		p = txtClockShot.transform.position;
		p.y 	= 0.17f;
		txtClockShot.transform.position = p;
		
		p = txtClockQuarter.transform.position;
		p.x 	= 0.81875f;
		txtClockQuarter.transform.position = p;
		p = txtClockQuarter.transform.position;
		p.y 	= 0.198f;
		txtClockQuarter.transform.position = p;
		
		p = bgScorePaperMatch.transform.position;
		p.x 	= 0.81875f;
		bgScorePaperMatch.transform.position = p;
		p = bgScorePaperMatch.transform.position;
		p.y 	= 0.1833333f;
		bgScorePaperMatch.transform.position = p;
	}
	
	/// <summary>
	/// Only x changes. Example with table width 640 at factor 1: the inset x is -128-320+50 = -398
	/// and the text offset is -270, so the text leads the inset by 128*factor.
	/// </summary>
	public virtual void PlaceMenuButtonAtLeft()	{
		// Right of the left edge
		Rect inset = buttonMenu.pixelInset;
		inset.x 	= (-128 * pixelScaleFactor) -  ( tableDimensions.x/2) + (50 * pixelScaleFactor);
		buttonMenu.pixelInset = inset;
		Vector2 offset = txtButtonMenu.pixelOffset;
		offset.x = ( 0		-  ( tableDimensions.x/2) + (50 * pixelScaleFactor) );
		txtButtonMenu.pixelOffset = offset;
	}
	
	/// <summary>
	/// Mirror of the left placement. Example with width 640 at factor 1: inset x 142 and text
	/// offset 270.
	/// </summary>
	public virtual void PlaceMenuButtonAtRight()	{
		// Left of the right edge
		Rect inset = buttonMenu.pixelInset;
		inset.x 	= (-128 * pixelScaleFactor) +  ( tableDimensions.x/2) - (50 * pixelScaleFactor);
		buttonMenu.pixelInset = inset;
		Vector2 offset = txtButtonMenu.pixelOffset;
		offset.x = ( 0		+  ( tableDimensions.x/2) - (50 * pixelScaleFactor) );
		txtButtonMenu.pixelOffset = offset;
	}

	/// <summary>
	/// Shows the AdColony banner. testAd is not toggled here.
	/// </summary>
	public virtual void ShowAd()	{ // Turns on Ad
		Debug.Log("Show ad");
		AdColony.AdShowBanner();
	}
	
	public virtual void HideAd()	{ // Turns off Ad
		Debug.Log("Hide ad");
		AdColony.AdHideBanner();
	}
	
	/// <summary>
	/// Anchors testAd at the top edge of the viewport and drops its inset 50 pixels, which are not
	/// scaled by pixelScaleFactor, before moving the AdColony banner to the top.
	/// </summary>
	public virtual void PutAdTop()	{
		Debug.Log("Put ad top");
		Vector3 p = testAd.transform.position;
		p.y 	= 1f;
		testAd.transform.position = p;
		Rect inset = testAd.pixelInset;
		inset.y				= -50;
		testAd.pixelInset = inset;
		AdColony.AdPutBannerTop();
	}
	
	/// <summary>
	/// Anchors testAd at the bottom edge of the viewport with zero inset before moving the AdColony
	/// banner to the bottom.
	/// </summary>
	public virtual void PutAdBottom()	{
		Debug.Log("Put ad bottom");
		Vector3 p = testAd.transform.position;
		p.y 	= 0f;
		testAd.transform.position = p;
		Rect inset = testAd.pixelInset;
		inset.y				= 0;
		testAd.pixelInset = inset;
		AdColony.AdPutBannerBottom();
	}
}
