/*
 * Detects taps on an ad surface and passes them to its AdZone, and keeps the surface showing the
 * zone's current ad image. Start copies the zone's material or texture onto this object. While the
 * game is not paused, Update reads touch input on iPhone and Android and the left mouse button
 * elsewhere. It then tests the pointer with a collider raycast filtered by layerMask, or with a
 * GUITexture hit test. A tap counts only when the press and the release both land on the ad, and
 * touchDown carries the press result to the release frame.
 */
using System;
using UnityEngine;
[Serializable]
public class AdInstance : MonoBehaviour
{
    /// <summary>
    /// Supplies the material or texture shown here and receives Tap when a press and release both
    /// land on this object.
    /// </summary>
    public AdZone zone;
    /// <summary>
    /// Chooses the input test: true uses the GUITexture hit test, false a raycast against this
    /// object's collider.
    /// </summary>
    public bool isGuiTexture;
    /// <summary>
    /// Bit mask passed to every raycast, so colliders on excluded layers can neither block nor
    /// receive the ray.
    /// </summary>
    public int layerMask;
    public LineRenderer linePen;
    public Texture2D alphaTex;
    private Touch touch;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Set by a press that lands on the ad and read on the next release. A completed tap does not
    /// clear it; the next press resets it.
    /// </summary>
    private bool touchDown;

    public virtual void Start()
    {
        this.ReadTextureFromZone();
        this.touchDown = false;
    }

    public virtual void Update()
    {
        if (!Game.PAUSED) 
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
            {
                if (!this.isGuiTexture) 
                {
                    if (Input.touches.Length >= 1) 
                    {
                        // Only the last entry of Input.touches is examined. With two fingers down,
                        // Length is 2 and only index 1 is used.
                        this.touch = Input.touches[Input.touches.Length - 1];
                        // Moved, Stationary and Canceled phases fall through both branches, so
                        // touchDown holds its value until a release arrives.
                        if (this.touch.phase != TouchPhase.Began) 
                        {
                            if (this.touch.phase == TouchPhase.Ended) 
                            {
                                this.ray = Camera.main.ScreenPointToRay(this.touch.position);
                                // Rays reach at most 1000 units from the main camera.
                                if (Physics.Raycast(this.ray, out this.hit, 1000, this.layerMask)) 
                                {
                                    // A release on another collider clears touchDown. One that
                                    // hits nothing leaves it set, but the next press sets it anew,
                                    // so only a press on the ad lets the release count as a tap.
                                    if (!(this.hit.transform.gameObject == this.gameObject) || !this.touchDown) 
                                    {
                                        this.touchDown = false;
                                    }
                                    else 
                                    {
                                        this.zone.Tap();
                                    }
                                }
                            }
                        }
                        else 
                        {
                            // Cleared before the test so that a press off the ad cancels any
                            // earlier press on it.
                            this.touchDown = false;
                            this.ray = Camera.main.ScreenPointToRay(this.touch.position);
                            if (Physics.Raycast(this.ray, out this.hit, 1000, this.layerMask) && this.hit.transform.gameObject == this.gameObject) 
                            {
                                this.touchDown = true;
                            }
                        }
                    }
                }
                else 
                {
                    // The GUITexture is given the current texture every frame, so it follows
                    // adMat.mainTexture as the zone rotates its ads.
                    this.guiTexture.texture = this.zone.adMat.mainTexture;
                    if (Input.touches.Length >= 1) 
                    {
                        this.touch = Input.touches[Input.touches.Length - 1];
                        if (this.touch.phase != TouchPhase.Began) 
                        {
                            if (this.touch.phase == TouchPhase.Ended) 
                            {
                                // A release outside the GUITexture, or one with no press on it
                                // first, clears touchDown.
                                if (!this.guiTexture.HitTest(this.touch.position) || !this.touchDown) 
                                {
                                    this.touchDown = false;
                                }
                                else 
                                {
                                    this.zone.Tap();
                                }
                            }
                        }
                        else 
                        {
                            this.touchDown = false;
                            if (this.guiTexture.HitTest(this.touch.position)) 
                            {
                                this.touchDown = true;
                            }
                        }
                    }
                }
            }
            else 
            {
                if (!this.isGuiTexture) 
                {
                    // The desktop branches follow the touch logic using mouse button 0. If down
                    // and up occur in the same frame, the else chain handles only the press.
                    if (Input.GetMouseButtonDown(0)) 
                    {
                        this.touchDown = false;
                        this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(this.ray, out this.hit, 1000, this.layerMask) && this.hit.transform.gameObject == this.gameObject) 
                        {
                            Debug.Log("You tapped down on the ad!");
                            this.touchDown = true;
                        }
                    }
                    else 
                    {
                        if (Input.GetMouseButtonUp(0)) 
                        {
                            this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            // As on touch, a release whose ray hits nothing leaves touchDown as it
                            // was.
                            if (Physics.Raycast(this.ray, out this.hit, 1000, this.layerMask)) 
                            {
                                if (!(this.hit.transform.gameObject == this.gameObject) || !this.touchDown) 
                                {
                                    this.touchDown = false;
                                }
                                else 
                                {
                                    Debug.Log("You tapped up on the ad!");
                                    this.zone.Tap();
                                }
                            }
                        }
                    }
                }
                else 
                {
                    this.guiTexture.texture = this.zone.adMat.mainTexture;
                    if (Input.GetMouseButtonDown(0)) 
                    {
                        this.touchDown = false;
                        if (this.guiTexture.HitTest(Input.mousePosition)) 
                        {
                            Debug.Log("You tapped down on the ad!");
                            this.touchDown = true;
                        }
                    }
                    else 
                    {
                        if (Input.GetMouseButtonUp(0)) 
                        {
                            if (!this.guiTexture.HitTest(Input.mousePosition) || !this.touchDown) 
                            {
                                this.touchDown = false;
                            }
                            else 
                            {
                                Debug.Log("You tapped up on the ad!");
                                this.zone.Tap();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called from Start. A 3D surface receives the zone's material, while a GUITexture receives
    /// only the material's current texture, which Update keeps refreshing.
    /// </summary>
    public virtual void ReadTextureFromZone()
    {
        if (!this.isGuiTexture) 
        {
            this.renderer.material = this.zone.adMat;
        }
        else 
        {
            this.guiTexture.texture = this.zone.adMat.mainTexture;
        }
    }

    /// <summary>
    /// Each call leaves a new clone of linePen in the scene, running from the main camera to the
    /// given point.
    /// </summary>
    public virtual void DrawLine(Vector3 point)
    {
        var newLine = (LineRenderer)GameObject.Instantiate(this.linePen);
        newLine.SetPosition(0, Camera.main.transform.position);
        newLine.SetPosition(1, point);
    }

}
