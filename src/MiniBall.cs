/*
 * Moves a GUITexture marker between a screen point for player one and one for player two, so the
 * turn hands over visibly. SetPositions derives both points from Game.GUI's table corners and
 * scale, and Start places the marker at player one. A travel call resets the timer and sets the
 * destination. Update eases the pixel inset there with SmoothStep until travelTime passes.
 * TravelDone then snaps to the end point and calls Game.MATCH.MiniBallTravelDone, which begins the
 * next turn or quarter.
 */
using System;
using UnityEngine;

[Serializable] public class MiniBall : MonoBehaviour
{
	public bool isStill;
	
	public Vector2 playerOnePosition;
	public Vector2 playerTwoPosition;
	public float travelTime;
	private float timer;
	private int destination;

	public MiniBall ()
	{
		isStill = true;
	}

	public virtual void SetPositions()
	{
		// Each point is a fixed offset from a table corner, taken relative to centerOfScreen; only
		// the y offset scales with pixelScaleFactor.
		playerOnePosition.x = -8 - Game.GUI.centerOfScreen.x + Game.GUI.tableBottomLeft.x + 18;
		playerOnePosition.y = -8 - Game.GUI.centerOfScreen.y + Game.GUI.tableBottomLeft.y + 66 * Game.GUI.pixelScaleFactor; 
		
		playerTwoPosition.x = -8 - Game.GUI.centerOfScreen.x + Game.GUI.tableTopRight.x - 18;
		playerTwoPosition.y = -8 - Game.GUI.centerOfScreen.y + Game.GUI.tableTopRight.y - 66 * Game.GUI.pixelScaleFactor;

	}

	public virtual void Start()
	{
		// This uses playerOnePosition as it stands, so SetPositions must run first for the marker
		// to start at the computed point.
		Rect inset = guiTexture.pixelInset;
		inset.x = playerOnePosition.x;
		inset.y = playerOnePosition.y;
		guiTexture.pixelInset = inset;
		isStill = true;
		timer = 0;
		
	}

	public virtual void TravelOneToTwo()
	{
		timer = 0;
		isStill = false;
		destination = 2;
	}

	public virtual void TravelTwoToOne()
	{
		timer = 0;
		isStill = false;
		destination = 1;
	}

	public virtual void Update()
	{
		if (isStill)
			return;

		timer += Time.deltaTime;
		// With a destination other than 1 or 2, the marker sits still until the timer passes
		// travelTime, and then TravelDone still notifies the match.
		if (timer <= travelTime)
		{
			if(destination == 1)
				UpdateTwoToOne();
			else if (destination == 2)
				UpdateOneToTwo();
			else return;
		}
		else
			TravelDone();
	}

	public virtual void UpdateOneToTwo()
	{
			Rect inset = guiTexture.pixelInset;

			float x = Mathf.SmoothStep(playerOnePosition.x, playerTwoPosition.x, timer / travelTime);
			inset.x = x;

			float y = Mathf.SmoothStep(playerOnePosition.y, playerTwoPosition.y, timer / travelTime);
			inset.y = y;

			guiTexture.pixelInset = inset;
	}

	public virtual void UpdateTwoToOne()
	{
			Rect inset = guiTexture.pixelInset;

			float x = Mathf.SmoothStep(playerTwoPosition.x, playerOnePosition.x, timer / travelTime);
			inset.x = x;

			float y = Mathf.SmoothStep(playerTwoPosition.y, playerOnePosition.y, timer / travelTime);
			inset.y = y;

			guiTexture.pixelInset = inset;
	}

	public virtual void TravelDone()
	{
		// The last eased frame stops short of fraction 1, so the marker is snapped exactly onto
		// the destination before the match is told.
		isStill = true;
		timer = 0;
		if (destination == 1)
		{
			Rect inset = guiTexture.pixelInset;
			inset.x = playerOnePosition.x;
			inset.y = playerOnePosition.y;
			guiTexture.pixelInset = inset;

		}
		else if (destination == 2)
		{
			Rect inset = guiTexture.pixelInset;
			inset.x = playerTwoPosition.x;
			inset.y = playerTwoPosition.y;
			guiTexture.pixelInset = inset;
		}
		Game.MATCH.MiniBallTravelDone();
	}
}
