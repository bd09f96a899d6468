/*
 * Makes a GUITexture act as a button driven by the left mouse button, swapping the texture and the
 * text material between up and down looks. A press inside a shrunk hit rectangle arms it, and
 * dragging out disarms it without a message. Releasing while armed sends the object's name plus
 * "_Pressed" to Game.GAME through SendMessage.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class GuiButton : MonoBehaviour
{	
	private GUITexture gui;
	
	public bool down = false;

	public Texture upTex;
	public Texture downTex;
	
	public GUIText myGuiText;
	public Material upFontMat;
	public Material downFontMat;
	
	public float textureHitTestOffsetX;
	public float textureHitTestOffsetY;
	
	public bool messageOnDownState = false;
	
	public virtual void  Start (){
        gui = guiTexture;
		down = false;
		if (upFontMat) myGuiText.material = upFontMat;
	}
	
	public virtual void Update (){
	    //based on mouse down presses: down and up hit testing
	    if (Input.GetMouseButtonDown(0)){
		    // The down state needs the press to start inside the hit area; a press that starts
		    // outside and is dragged in never arms it.
		    if (CustomHitTest(Input.mousePosition, CalculateSmallBounds())) {
		        down = true;
		        gui.texture = downTex;
				if (downFontMat) myGuiText.material = downFontMat;
		        OnDown();
			}
		} 
		
		if (Input.GetMouseButton(0) && down){
		    if (!CustomHitTest(Input.mousePosition, CalculateSmallBounds())){
		        down = false;
		        gui.texture = upTex;
				if (upFontMat) myGuiText.material = upFontMat;
		    }
		} 
		
		if (Input.GetMouseButtonUp (0) && down){
		    down = false;
		    gui.texture = upTex;
			if (upFontMat) myGuiText.material = upFontMat;
		    OnUp();
		}		
	}
	
	public virtual Rect CalculateSmallBounds ()
	{
		Rect r = gui.GetScreenRect();
	    Vector2 center = new Vector2(r.x + r.width/2, r.y + r.height/2);
	    // The offsets scale the texture rect around its centre: a 200x100 rect at (0, 0) with both
	    // offsets at 0.5 gives the rect (50, 25, 100, 50).
	    float w = r.width*textureHitTestOffsetX;
	    float h = r.height*textureHitTestOffsetY;
	    float x = center.x - w/2;
	    float y = center.y - h/2;
	    return new Rect(x,y,w,h);
	}
	
	public virtual bool CustomHitTest (Vector3 screenPoint, Rect testRect)
	{
	    return screenPoint.x >= testRect.x && screenPoint.x <= testRect.x + testRect.width && screenPoint.y >= testRect.y && screenPoint.y <= testRect.y + testRect.height;
	}
	
	// user defined down state for the button
	public virtual void  OnDown (){
		if (messageOnDownState)
			Game.GAME.SendMessage(gameObject.name + "_Down");
	}
	
	// user defined
	public virtual void  OnUp (){
		Game.GAME.SendMessage(gameObject.name + "_Pressed");
	}
}
