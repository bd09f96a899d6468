/*
 * Holds inspector-assigned prefabs, skybox, alert textures, sound clips and a second audio source,
 * reached by other code through Game.LIBRARY. The two sound methods let two clips play at once:
 * PlaySound uses this component's own audio source and PlaySound2 uses secondaryAudioSource. Match
 * pairs them, for example a whistle with a boo. Both do nothing while Game.SOUND is false. The
 * classroom and skybox toggles switch the scene backdrop when play moves between the table view
 * and the kick transition.
 */
using System;
using UnityEngine;

[Serializable] public class Library : MonoBehaviour
{
	// PREFABS
	
	public GameObject paperFootball;
	public GameObject paperFootballKick;
	public GameObject ballShadow;
	public GameObject handsGoalBlue;
	public GameObject handsGoalRed;
	public GameObject handPoke;
	public GameObject handPokeAI;
	public GameObject fieldGoalTriggerBlue;
	public GameObject fieldGoalTriggerRed;
	public GameObject kickTrigger;
	public GameObject blueEndZoneAd;
	public GameObject redEndZoneAd;
	public GameObject topScreenAd;
	public GameObject bottomScreenAd;
	public GameObject classroom;

	// MATERIALS
	public Material skybox;

	// TEXTURES
	public Texture2D endQuarter1;
	public Texture2D halfTime;
	public Texture2D endQuarter3;
	public Texture2D itsGood;
	public Texture2D noGood;
	public Texture2D outOfBounds;
	public Texture2D gameOver;
	public Texture2D playerOneWins;
	public Texture2D playerTwoWins;
	public Texture2D gameTied;
	public Texture2D delayOfGame;
	public Texture2D touchBack;
	public Texture2D touchDown;

	// SOUNDS
	public AudioClip sndBoo;
	public AudioClip sndCheer;
	public AudioClip sndFwip;
	public AudioClip sndItsGood;
	public AudioClip sndNoGood;
	public AudioClip sndOutOfBounds;
	public AudioClip sndTouchDown;
	public AudioClip sndWhistle;

	// AUDIO SOURCES
	public AudioSource secondaryAudioSource;

	public Library ()
	{
	}

	public virtual void  AssignAssets ()
	{
	}

	public virtual GameObject GetBallShadow ()
	{
		return ballShadow;
	}

	////////////////////////////////////////////////////////////////////////
	//
	// SOUNDS
	//
	////////////////////////////////////////////////////////////////////////

	public virtual void PlaySound(AudioClip sound, float volume)
	{
	    if (Game.SOUND)
	    {
			// Setting a new clip and calling Play on the same source cuts off whatever it was
			// playing, so an overlapping second clip has to go through PlaySound2.
			audio.clip = sound;
			audio.volume = volume;
	        audio.Play();
	    }
	}

	public virtual void PlaySound2(AudioClip sound, float volume)
	{
	    if (Game.SOUND)
	    {
	        secondaryAudioSource.clip = sound;
			secondaryAudioSource.volume = volume;
	        secondaryAudioSource.Play();
	    }
	}

	public virtual void DeactivateClassroom ()
	{
		classroom.SetActiveRecursively(false);
	}

	public virtual void ActivateClassroom ()
	{
		classroom.SetActiveRecursively(true);
	}

	public virtual void DeactivateSkybox ()
	{
		// With no skybox material, cameras set to draw the skybox have nothing to draw behind the
		// scene.
		RenderSettings.skybox = null;
	}

	public virtual void ActivateSkybox ()
	{
		RenderSettings.skybox = skybox;
	}
}
