// The two levels, as the scene files would hold them: level 0 is the Preloader, level 1 the game.
// Every value that the scripts read from the inspector gets a working value here; the physics
// values are set so that the outcome of each shot and kick follows from the swipe that made it.
using System;
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		/// <summary>
		/// Creates an object at a position, which is a viewport point for GUI textures and texts
		/// and a world point for the rest. It then adds each listed component in order. Every
		/// object in both scenes comes from here.
		/// </summary>
		static GameObject Make(string name, Vector3 position, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>
		/// Textures are 4 by 4 blanks and materials are empty, so only their names tell them apart.
		/// Those names are what the tests' screen dumps show, for example itsGood or noGood after
		/// an alert.
		/// </summary>
		static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }
		static Material Mat(string name) { return new Material { name = name }; }

		/// <summary>
		/// Calls make with each index from 0 to count - 1, so Many(5, ...) gives names ending 0 to
		/// 4.
		/// </summary>
		static T[] Many<T>(int count, Func<int, T> make)
		{
			T[] array = new T[count];
			for (int i = 0; i < count; i++) array[i] = make(i);
			return array;
		}

		/// <summary>A GUI texture centred on its viewport point.</summary>
		static GUITexture Texture(string name, float x, float y, float width, float height)
		{
			GUITexture t = Make(name, new Vector3(x, y, 0), typeof(GUITexture)).guiTexture;
			t.texture = Blank(name);
			// Moving the inset back by half the size centres the image on its point. A 320 by 64
			// button at (0.5, 0.46) on a 640 by 960 screen covers x 160..480 and y 409.6..473.6,
			// which the GUI tests read as [160 410 320 64].
			t.pixelInset = new Rect(-width / 2, -height / 2, width, height);
			return t;
		}

		static GUIText Text(string name, float x, float y, string text)
		{
			// Texts stand at z 1, in front of the textures at z 0, so a label draws over its
			// button. Each text gets its own material, named after it.
			GUIText t = Make(name, new Vector3(x, y, 1), typeof(GUIText)).GetComponent<GUIText>();
			t.text = text;
			t.material = Mat(name);
			return t;
		}

		/// <summary>A button texture named after its Game handler, with its label on top.</summary>
		static GUITexture Button(string handler, float x, float y, float width, float height, GUIText label)
		{
			// The object's name is BUTTON_ plus the handler. Test scripts address a button by that
			// name, as in "click BUTTON_KickMode".
			GUITexture t = Texture("BUTTON_" + handler, x, y, width, height);
			GuiButton b = (GuiButton)t.gameObject.AddComponent(typeof(GuiButton));
			b.upTex = t.texture;
			// The up look reuses the texture just set; the pressed look is a second blank, named
			// after the button with Down added.
			b.downTex = Blank(t.name + "Down");
			b.myGuiText = label;
			// Offsets of 0.9 leave the middle 90% of the button as its hit area. For Help, 320 *
			// 0.9 = 288 around x 320 gives 176..464, and 64 * 0.9 = 57.6 around y 441.6 gives
			// 412.8..470.4.
			b.textureHitTestOffsetX = 0.9f;
			b.textureHitTestOffsetY = 0.9f;
			return t;
		}

		public static void Preloader()
		{
			GameObject go = Make("preloader", new Vector3(0.5f, 0.5f, 0), typeof(GUITexture), typeof(Preloader));
			go.guiTexture.texture = Blank("loading");
			// The inset -320, -480 centres a 640 by 960 image on the middle of the screen.
			go.guiTexture.pixelInset = new Rect(-320, -480, 640, 960);
			((Preloader)go.GetComponent(typeof(Preloader))).delay = 1;
		}

		/// <summary>
		/// Level 1. The controller carries the game's managers on one object, and the rest of this
		/// method fills their inspector fields right after they are added. free only adds the ad
		/// zones at the end; everything else is the same in both builds.
		/// </summary>
		public static void Main(bool free)
		{
			GameObject controller = Make("_GameController", Vector3.zero, typeof(Game), typeof(GameGUI), typeof(GameInput), typeof(Cameras), typeof(Library), typeof(AudioSource));
			controller.audio.clip = new AudioClip { name = "music" };
			GameGUI gui = (GameGUI)controller.GetComponent(typeof(GameGUI));
			GameInput input = (GameInput)controller.GetComponent(typeof(GameInput));
			Cameras cameras = (Cameras)controller.GetComponent(typeof(Cameras));
			Library library = (Library)controller.GetComponent(typeof(Library));

			// Flag screen
			gui.timeMainMenuFlagged = 2;
			gui.timeMainMenuFadeIn = 1;
			gui.bgFlagBlack = Texture("bgFlagBlack", 0.5f, 0.5f, 640, 960);
			gui.bgFlagWhite = Texture("bgFlagWhite", 0.5f, 0.5f, 640, 960);
			gui.txtSceneLoaded = Text("txtSceneLoaded", 0.5f, 0.5f, "Scene loaded");

			// Main menu
			gui.bgTitle = Texture("bgTitle", 0.5f, 0.85f, 512, 128);
			gui.txtNewGame = Text("txtNewGame", 0.5f, 0.70f, "New Game");
			gui.txtKickMode = Text("txtKickMode", 0.5f, 0.62f, "Kick Mode");
			gui.txtHighScores = Text("txtHighScores", 0.5f, 0.54f, "High Scores");
			gui.txtHelp = Text("txtHelp", 0.5f, 0.46f, "Help");
			gui.txtSound = Text("txtSound", 0.5f, 0.38f, string.Empty);
			gui.txtMoreGames = Text("txtMoreGames", 0.5f, 0.30f, "More Games");
			gui.txtUpgrade = Text("txtUpgrade", 0.5f, 0.22f, "Upgrade");
			gui.txtJirbo = Text("txtJirbo", 0.5f, 0.22f, "Privato");
			gui.txtQuit = Text("txtQuit", 0.5f, 0.14f, "Quit");
			// Each button sits on its label's point. The rows are 0.08 of the screen apart, and
			// each button is 320 by 64 before the GUI scale is applied.
			gui.buttonNewGame = Button("NewGame", 0.5f, 0.70f, 320, 64, gui.txtNewGame);
			gui.buttonKickMode = Button("KickMode", 0.5f, 0.62f, 320, 64, gui.txtKickMode);
			gui.buttonHighScores = Button("HighScores", 0.5f, 0.54f, 320, 64, gui.txtHighScores);
			gui.buttonHelp = Button("Help", 0.5f, 0.46f, 320, 64, gui.txtHelp);
			gui.buttonSound = Button("Sound", 0.5f, 0.38f, 320, 64, gui.txtSound);
			gui.buttonMoreGames = Button("MoreGames", 0.5f, 0.30f, 320, 64, gui.txtMoreGames);
			gui.buttonUpgrade = Button("Upgrade", 0.5f, 0.22f, 320, 64, gui.txtUpgrade);
			gui.buttonJirbo = Button("Privato", 0.5f, 0.22f, 320, 64, gui.txtJirbo);
			gui.buttonQuit = Button("Quit", 0.5f, 0.14f, 320, 64, gui.txtQuit);

			// High scores and help
			gui.bgHighScores = Texture("bgHighScores", 0.5f, 0.5f, 640, 960);
			gui.txtHighScoresStreak = Text("txtHighScoresStreak", 0.7f, 0.18f, string.Empty);
			// Back and Global have their words on the screen's art, so no label.
			gui.buttonHighScoresBack = Button("HighScoresBack", 0.3f, 0.06f, 240, 64, null);
			gui.buttonHighScoresGlobals = Button("HighScoresGlobals", 0.7f, 0.06f, 240, 64, null);
			gui.labelScoreEntry = new GUIStyle();
			gui.textFieldNameEntry = new GUIStyle();
			gui.bgHelp = Texture("bgHelp", 0.5f, 0.5f, 640, 960);

			// Choose players
			gui.bgModal = Texture("bgModal", 0.5f, 0.5f, 640, 960);
			gui.txtPlayers = Text("txtPlayers", 0.5f, 0.65f, "Players");
			gui.txtPlayersOne = Text("txtPlayersOne", 0.5f, 0.55f, "1 Player");
			gui.txtPlayersTwo = Text("txtPlayersTwo", 0.5f, 0.45f, "2 Players");
			gui.buttonOnePlayer = Button("OnePlayer", 0.5f, 0.55f, 320, 64, gui.txtPlayersOne);
			gui.buttonTwoPlayer = Button("TwoPlayers", 0.5f, 0.45f, 320, 64, gui.txtPlayersTwo);

			// Match: the score texts, clocks, score box and menu button are placed by LateAwake.
			gui.txtPlayerScoreOne = Text("txtPlayerScoreOne", 0, 0, string.Empty);
			gui.txtPlayerScoreTwo = Text("txtPlayerScoreTwo", 0, 0, string.Empty);
			gui.txtClockQuarter = Text("txtClockQuarter", 0.18125f, 0.83f, string.Empty);
			gui.txtClockShot = Text("txtClockShot", 0.18125f, 0.803f, string.Empty);
			// The score paper shares x 0.18125 with the quarter and shot clocks drawn on it.
			gui.bgScorePaperMatch = Texture("bgScorePaperMatch", 0.18125f, 0.8166667f, 200, 80);
			gui.txtButtonMenu = Text("txtButtonMenu", 0.5f, 0.05f, "Menu");
			gui.buttonMenu = Button("Menu", 0.5f, 0.05f, 256, 64, gui.txtButtonMenu);
			gui.miniBall = Texture("miniBall", 0.5f, 0.5f, 16, 16);
			gui.miniBall.gameObject.AddComponent(typeof(MiniBall));
			((MiniBall)gui.miniBall.GetComponent(typeof(MiniBall))).travelTime = 1;

			// Kick mode
			gui.bgScorePaperKick = Texture("bgScorePaperKick", 0.75f, 0.9f, 280, 100);
			gui.txtKickModeStreak = Text("txtKickModeStreak", 0.75f, 0.92f, string.Empty);
			gui.txtKickModeBest = Text("txtKickModeBest", 0.75f, 0.88f, string.Empty);
			gui.txtButtonMenuKickMode = Text("txtButtonMenuKickMode", 0.15f, 0.95f, "Menu");
			gui.buttonMenuKickMode = Button("MenuKickMode", 0.15f, 0.95f, 160, 64, gui.txtButtonMenuKickMode);

			// Pause menu and Are you sure
			gui.txtMenuGamePaused = Text("txtMenuGamePaused", 0.5f, 0.65f, "Game Paused");
			gui.txtMenuReturnToGame = Text("txtMenuReturnToGame", 0.5f, 0.55f, "Return to Game");
			gui.txtMenuEndGame = Text("txtMenuEndGame", 0.5f, 0.45f, "End Game");
			gui.buttonMenuReturnToGame = Button("MenuReturnToGame", 0.5f, 0.55f, 320, 64, gui.txtMenuReturnToGame);
			gui.buttonMenuEndGame = Button("MenuEndGame", 0.5f, 0.45f, 320, 64, gui.txtMenuEndGame);
			gui.txtMenuSureAreYouSure = Text("txtMenuSureAreYouSure", 0.5f, 0.65f, "Are you sure?");
			gui.txtMenuSureYes = Text("txtMenuSureYes", 0.5f, 0.55f, "Yes");
			gui.txtMenuSureNo = Text("txtMenuSureNo", 0.5f, 0.45f, "No");
			gui.buttonMenuSureYes = Button("MenuSureYes", 0.5f, 0.55f, 320, 64, gui.txtMenuSureYes);
			gui.buttonMenuSureNo = Button("MenuSureNo", 0.5f, 0.45f, 320, 64, gui.txtMenuSureNo);

			gui.bgPopUpAlert = Texture("bgPopUpAlert", 0.5f, 0.5f, 400, 200);
			// The high alert's 400 by 200 inset is centred at (0.5, 0.75), which is [120 620 400
			// 200] on 640 by 960. The kick tests look for that rectangle.
			gui.bgPopUpAlertHigh = Texture("bgPopUpAlertHigh", 0.5f, 0.75f, 400, 200);
			gui.testAd = Texture("testAd", 0.5f, 1, 320, 50);

			// As long as the highest index that LateAwake uses: 4 for jenny and 7 for myriad.
			gui.jenny = Many(5, i => new Font { name = "jenny" + i });
			gui.myriad = Many(8, i => new Font { name = "myriad" + i });
			gui.jennyMatBlack = Many(5, i => Mat("jennyBlack" + i));
			gui.myriadMatBlack = Many(8, i => Mat("myriadBlack" + i));
			gui.myriadMatWhite = Many(8, i => Mat("myriadWhite" + i));
			gui.myriadMatRed = Many(8, i => Mat("myriadRed" + i));

			// The fly camera: it circles the table, and looks straight down on it in a match, with
			// screen up along +x.
			GameObject flyCam = Make("flyCam", new Vector3(0, 12, 22), typeof(Camera), typeof(Motion), typeof(Animation));
			flyCam.tag = "MainCamera";
			flyCam.transform.eulerAngles = new Vector3(25, 180, 0);
			foreach (string clip in new[] { "CameraMatchIntro", "CameraTransitionToKickBlue", "CameraTransitionToKickRed", "CameraTransitionFromKickBlue", "CameraTransitionFromKickRed" })
				flyCam.animation.AddClip(new AnimationClip { name = clip, length = 2 }, clip);
			Motion motion = (Motion)flyCam.GetComponent(typeof(Motion));
			motion.timeKickModeIntro = 2;
			motion.timeCircleLoop = 20;
			// 22 is the distance of the start point (0, 12, 22) from the vertical line through the
			// table's centre, so the circle begins where the camera already is.
			motion.radiusCircle = 22;
			motion.circleStartPosition = new Vector3(0, 12, 22);
			motion.circleStartEulerAngles = new Vector3(25, 180, 0);
			motion.matchPlayPosition = new Vector3(0, 26.7f, 0);
			// (90, 90, 0) points the view straight down from 26.7 above the centre. The yaw of 90
			// turns screen up to +x, toward the red end.
			motion.matchPlayEulerAngles = new Vector3(90, 90, 0);
			// Each kick view stands 18 out from the centre at height 4. Blue's, with yaw 90, faces
			// +x toward the red hands at 13; red's, at 18 with yaw 270, faces -x toward the blue
			// hands. The pitch of 10 tilts both slightly down.
			motion.fieldGoalBluePosition = new Vector3(-18, 4, 0);
			motion.fieldGoalBlueEulerAngles = new Vector3(10, 90, 0);
			motion.fieldGoalRedPosition = new Vector3(18, 4, 0);
			motion.fieldGoalRedEulerAngles = new Vector3(10, 270, 0);
			cameras.flyCam = flyCam;

			input.timeScale = 1;
			input.minimumSwipeDistance = 0.5f;
			input.minimumSwipeDistanceKick = 50;
			GameObject pen = Make("linePen", Vector3.zero, typeof(LineRenderer));
			// The line pen starts inactive; the input is given its LineRenderer.
			pen.active = false;
			input.linePen = (LineRenderer)pen.renderer;

			// The table (its top at y 0.3, out of bounds past |x| 12 and |z| 7.5) and the classroom
			GameObject table = Make("table", new Vector3(0, -0.2f, 0), typeof(Renderer), typeof(BoxCollider));
			table.renderer.sharedMaterial = Mat("table");
			((BoxCollider)table.collider).size = new Vector3(24, 1, 15);
			// The classroom has a renderer and no collider, so the ball cannot land on it.
			library.classroom = Make("classroom", new Vector3(0, -5, 0), typeof(Renderer));
			library.skybox = Mat("skybox");

			// The balls slide under their drag (a push of v goes about v - 1 far) and kick as hard as the swipe.
			library.paperFootball = MakeBall("paperFootball", new Vector3(0, 0.4f, 0), 60, 1);
			// The kick ball has no drag, so only gravity and collisions change its flight. It
			// starts on blue's spot at (-8.5, 1.15, 0.3); the tests find red's spot mirrored at
			// (8.5, 1.1, -0.3).
			library.paperFootballKick = MakeBall("paperFootballKick", new Vector3(-8.5f, 1.15f, 0.3f), 1.8f, 0);
			library.ballShadow = Make("ballShadow", new Vector3(0, 0.31f, 0), typeof(Renderer), typeof(BlobShadow));
			((BlobShadow)library.ballShadow.GetComponent(typeof(BlobShadow))).parent = library.paperFootball;
			((Ball)library.paperFootball.GetComponent(typeof(Ball))).shadow = library.ballShadow;

			library.handPoke = Make("handPoke", new Vector3(-8, 2.48f, 6), typeof(Renderer), typeof(HandPoke));
			library.handPoke.renderer.sharedMaterial = Mat("hand");
			HandPoke poke = (HandPoke)library.handPoke.GetComponent(typeof(HandPoke));
			// The player's hand starts at (-8, 2.48, 6) in PREP and moves in 0.5 s.
			poke.phase = "PREP";
			poke.timeMove = 0.5f;
			library.handPokeAI = Make("handPokeAI", new Vector3(16, 0.8f, 0), typeof(Renderer), typeof(HandPokeAI));
			library.handPokeAI.renderer.sharedMaterial = Mat("handAI");
			HandPokeAI ai = (HandPokeAI)library.handPokeAI.GetComponent(typeof(HandPokeAI));
			ai.timeMove = 0.5f;
			// The computer's hand starts on its push line: pushXStart matches its start x of 16,
			// and pushY its start height of 0.8. Yaw 270 faces it toward -x. For a kick it moves
			// in from x 14 to x 8 at z -2.55.
			ai.pushXStart = 16;
			ai.pushXOffset = 1.2f;
			ai.pushY = 0.8f;
			ai.pushEulerAngles = new Vector3(0, 270, 0);
			ai.kickOutPos = new Vector3(14, 2.48f, -2.55f);
			ai.kickInPos = new Vector3(8, 2.48f, -2.55f);
			ai.kickEulerAngles = new Vector3(90, 0, 0);
			// Goal hands sit at x ±13, under the table, with a trigger at the same x for each end.
			library.handsGoalBlue = MakeHands("handsGoalBlue", -13);
			library.handsGoalRed = MakeHands("handsGoalRed", 13);
			library.fieldGoalTriggerBlue = MakeTrigger("fieldGoalTriggerBlue", -13);
			library.fieldGoalTriggerRed = MakeTrigger("fieldGoalTriggerRed", 13);

			library.sndBoo = new AudioClip { name = "boo" };
			library.sndCheer = new AudioClip { name = "cheer" };
			library.sndFwip = new AudioClip { name = "fwip" };
			library.sndItsGood = new AudioClip { name = "itsGood" };
			library.sndNoGood = new AudioClip { name = "noGood" };
			library.sndOutOfBounds = new AudioClip { name = "outOfBounds" };
			library.sndTouchDown = new AudioClip { name = "touchDown" };
			library.sndWhistle = new AudioClip { name = "whistle" };
			// The second audio source is a child of the controller, so it moves with the
			// controller and the music source keeps its own clip.
			GameObject secondary = Make("secondaryAudio", Vector3.zero, typeof(AudioSource));
			secondary.transform.parent = controller.transform;
			library.secondaryAudioSource = secondary.audio;
			library.endQuarter1 = Blank("endQuarter1");
			library.halfTime = Blank("halfTime");
			library.endQuarter3 = Blank("endQuarter3");
			library.itsGood = Blank("itsGood");
			library.noGood = Blank("noGood");
			library.outOfBounds = Blank("outOfBounds");
			library.gameOver = Blank("gameOver");
			library.playerOneWins = Blank("playerOneWins");
			library.playerTwoWins = Blank("playerTwoWins");
			library.gameTied = Blank("gameTied");
			library.delayOfGame = Blank("delayOfGame");
			library.touchBack = Blank("touchBack");
			library.touchDown = Blank("touchDown");

			// Only the free build gets the ad zones and the ads.
			if (free) MakeAds(library);
		}

		static GameObject MakeBall(string name, Vector3 position, float forceFactor, float drag)
		{
			// Both balls get the same AI settings and the tag "ball"; only the force factor and
			// the drag differ.
			GameObject go = Make(name, position, typeof(Rigidbody), typeof(Renderer), typeof(BoxCollider), typeof(Ball));
			go.tag = "ball";
			go.renderer.sharedMaterial = Mat(name);
			go.rigidbody.drag = drag;
			go.rigidbody.angularDrag = 1;
			((BoxCollider)go.collider).size = new Vector3(1, 0.2f, 1);
			Ball ball = (Ball)go.GetComponent(typeof(Ball));
			// The pivot is made at the ball's own position and then parented to it, so it keeps a
			// zero offset and moves with the ball.
			ball.altPivotPoint = Make(name + "Pivot", position);
			ball.altPivotPoint.transform.parent = go.transform;
			// A kick lands on the table 0.87 s after it leaves the hand; one that has not reached
			// the goal by then (its timer starts 0.1 s in) has fallen short, and misses.
			ball.timeKickLifespan = 0.75f;
			ball.timeFade = 0.5f;
			ball.forceFactor = forceFactor;
			// The computer pushes from the centre about 10 far, into the blue end zone, and kicks
			// about 30 a second in x with its aim following the goal's z.
			ball.forceFactorAI = 220;
			ball.forceAIDeviance = 120;
			ball.kickForceAIXMax = 2100;
			ball.kickForceAIXMin = 1600;
			ball.kickForceAIFactorZ = 86;
			ball.kickForceAIZDeviance = 20;
			return go;
		}

		static GameObject MakeHands(string name, float x)
		{
			// At y -3 the hands start 3.3 below the table's top; the kick tests see them rise to
			// 0.3.
			GameObject go = Make(name, new Vector3(x, -3, 0), typeof(Renderer), typeof(HandsGoal));
			go.renderer.sharedMaterial = Mat(name);
			HandsGoal hands = (HandsGoal)go.GetComponent(typeof(HandsGoal));
			hands.phase = "PREP";
			hands.timeMove = 1;
			return go;
		}

		static GameObject MakeTrigger(string name, float x)
		{
			GameObject go = Make(name, new Vector3(x, 3, 0), typeof(BoxCollider));
			((BoxCollider)go.collider).isTrigger = true;
			((BoxCollider)go.collider).size = new Vector3(0.5f, 6, 15);
			return go;
		}

		/// <summary>The free scene's two ad zones: the screen banners and the end-zone panels on their own layer.</summary>
		static void MakeAds(Library library)
		{
			AdZone screen = MakeZone(1, new Vector2(320, 50), "defaultScreenAd");
			AdZone table = MakeZone(2, new Vector2(256, 128), "defaultTableAd");
			// The top banner hangs from the screen's top edge, with inset y -50..0. The bottom one
			// stands on the bottom edge, with inset y 0..50. Both are 320 wide, centred, at z 2,
			// in front of the GUI at z 0 and 1.
			library.topScreenAd = MakeScreenAd("topScreenAd", 1, -50, screen);
			library.bottomScreenAd = MakeScreenAd("bottomScreenAd", 0, 0, screen);
			// The table panels are centred at ±10.4 and are 3 wide, so they span 8.9..11.9, inside
			// the table's 12.
			library.blueEndZoneAd = MakeTableAd("blueEndZoneAd", -10.4f, table);
			library.redEndZoneAd = MakeTableAd("redEndZoneAd", 10.4f, table);
		}

		static AdZone MakeZone(int id, Vector2 size, string defaultTex)
		{
			AdZone zone = (AdZone)Make("adZone" + id, Vector3.zero, typeof(AdZone)).GetComponent(typeof(AdZone));
			zone.zoneID = id;
			zone.adMat = Mat("adMat" + id);
			zone.texSize = size;
			zone.defaultTex = Blank(defaultTex);
			// Each zone gets its id, a material named after it, its texture size, a blank default
			// texture and a rotate interval of 10.
			zone.defaultRotateInterval = 10;
			return zone;
		}

		static GameObject MakeScreenAd(string name, float y, float insetY, AdZone zone)
		{
			GameObject go = Make(name, new Vector3(0.5f, y, 2), typeof(GUITexture), typeof(AdInstance));
			go.guiTexture.pixelInset = new Rect(-160, insetY, 320, 50);
			AdInstance ad = (AdInstance)go.GetComponent(typeof(AdInstance));
			ad.zone = zone;
			ad.isGuiTexture = true;
			return go;
		}

		static GameObject MakeTableAd(string name, float x, AdZone zone)
		{
			GameObject go = Make(name, new Vector3(x, 0.31f, 0), typeof(Renderer), typeof(BoxCollider), typeof(AdInstance));
			go.layer = 8;
			((BoxCollider)go.collider).size = new Vector3(3, 0.02f, 12);
			AdInstance ad = (AdInstance)go.GetComponent(typeof(AdInstance));
			ad.zone = zone;
			// 1 << 8 is 256, a mask that selects only layer 8, the layer these panels are put on.
			ad.layerMask = 1 << 8;
			return go;
		}
	}
}
