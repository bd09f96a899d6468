/*
 * Awake turns off every camera object in the scene, then turns on flyCam as the active one.
 * SwitchToCamera stops and rewinds the outgoing camera's animation before swapping, so the next
 * time that camera is used it starts from its first frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class Cameras : MonoBehaviour
{
	public GameObject activeCamera;

	public GameObject flyCam;

	private Camera[] allCams;

	public Cameras()
	{
	}

	public virtual void Awake()
	{
		allCams = (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera));
		int i = 0;
		while (i < allCams.Length)
		{
			allCams[i].gameObject.active = false;
			i++;
		}
		
		// flyCam must be assigned; if it was among the cameras disabled above, this line enables
		// it again.
		activeCamera = flyCam;
		activeCamera.gameObject.active = true;
	}

	public virtual void Start()
	{
	}

	public virtual void SwitchToCamera(GameObject myCam)
	{
		if (activeCamera.animation)
		{
			activeCamera.animation.Stop();
			activeCamera.animation.Rewind();
		}
		activeCamera.active = false;
		activeCamera = myCam;
		activeCamera.active = true;
	}

	public virtual void PlayActiveCameraAnimation()
	{
		// Assumes the active camera has an Animation component; SwitchToCamera checks for one, but
		// this method does not.
		activeCamera.animation.Play();
	}

	public virtual void Main()
	{
	}
}
