/*
 * Fetches a set of ad images for one zone, rotates them through the material adMat, and opens the
 * tap URL of the ad on display. Awake builds the request URL, and Start sets up a single default
 * slot before the first fetch. Update runs two timers. One moves currentAd forward every
 * rotateInterval, and the other refetches every cycleInterval, which is one full pass over maxAds
 * slots. A fetch downloads XML, has Parser pull out image URLs, tap URLs and the interval, resizes
 * adTex, then downloads the images slot by slot. Any failure falls back to one slot holding
 * defaultTex, or null if that is unset. currentAd is 1-based, so the slot shown is currentAd - 1.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class AdZone : MonoBehaviour
{
    public int zoneID;
    public Material adMat;
    public Vector2 texSize;
    public Texture2D defaultTex;
    /// <summary>
    /// Rotation interval, in seconds, used whenever the zone falls back to its single default slot.
    /// </summary>
    public float defaultRotateInterval;
    /// <summary>
    /// 1-based position in the rotation, running from 1 to maxAds. Its slot index is currentAd - 1.
    /// </summary>
    private int currentAd;
    private int maxAds;
    private float rotateInterval;
    private string rotateIntervalString;
    private float cycleInterval;
    private string url;
    private Texture2D[] adTex;
    private WWW xmlFile;
    private string[] imageURLs;
    private WWW[] imageFiles;
    private string[] tapURLs;
    /// <summary>
    /// Loop index shared by several methods and by the image download coroutine across its yields.
    /// </summary>
    private int i;
    private float rotateTimer;
    private float cycleTimer;

    public virtual void Awake()
    {
        // For example, zoneID 3 appends "?zone=3". Awake runs before Start, so the URL is ready
        // for the first fetch.
        this.url = string.Concat(Game.AD_COLONY_URL, "?zone=", this.zoneID);
    }

    public virtual void Start()
    {
        this.rotateTimer = 0f;
        this.cycleTimer = 0f;
        this.currentAd = 1;
        // Order matters here: maxAds must be set before PrepAdTexArray sizes adTex, and the slots
        // get defaults so there is something to show while the fetch runs.
        this.UseDefaultLoops();
        this.PrepAdTexArray();
        this.FillAdTexArrayWithDefault();
        this.CheckGetAdTextures();
    }

    public virtual void Update()
    {
        this.rotateTimer += Time.deltaTime;
        this.cycleTimer += Time.deltaTime;
        // Both timers restart at 0, discarding any overshoot. With a 5 s interval and 3 ads,
        // rotations happen at 5 and 10 s. At 15 s the zone rotates, then refetches in the same
        // frame.
        if (this.rotateTimer >= this.rotateInterval) 
        {
            this.rotateTimer = 0f;
            this.RotateAd();
        }
        if (this.cycleTimer >= this.cycleInterval) 
        {
            this.cycleTimer = 0f;
            this.CheckGetAdTextures();
        }
    }

    public virtual void RotateAd()
    {
        // Below maxAds the index steps up, and at maxAds it wraps to 1. With maxAds 3 it runs 1,
        // 2, 3, 1; with maxAds 1 it stays at 1 and reapplies slot 0. Above maxAds only an error is
        // logged.
        if (this.currentAd >= this.maxAds) 
        {
            if (this.currentAd != this.maxAds) 
            {
                Debug.LogError("AD ZONE ERROR:         currentAd has gone over maxAds");
            }
            else 
            {
                this.currentAd = 1;
                Debug.Log(string.Concat("Restarting rotation cycle... applying adTex: ", this.currentAd - 1));
                this.ApplyAd();
            }
        }
        else 
        {
            this.currentAd += 1;
            Debug.Log(string.Concat("Rotating ad... applying adTex: ", this.currentAd - 1));
            this.ApplyAd();
        }
    }

    public virtual void ApplyAd()
    {
        // The slot may hold null when a fallback ran without defaultTex, so the material can end
        // up with no texture.
        this.adMat.mainTexture = this.adTex[this.currentAd - 1];
    }

    public virtual void CheckGetAdTextures()
    {
        // Fetching happens only when the network is reachable and Game.VERSION is "FREE".
        // Otherwise the zone resets to its single default slot.
        if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable) 
        {
            if (Game.VERSION == "FREE") 
            {
                this.StartCoroutine(this.GetAdTextures());
            }
            else 
            {
                Debug.LogError(string.Concat("AD ZONE WARNING: game version not free. adZone", this.zoneID, " not grabbing ads. This is an error and a bug! Please report this."));
                this.UseDefaultLoops();
                this.PrepAdTexArray();
                this.FillAdTexArrayWithDefault();
            }
        }
        else 
        {
            Debug.LogWarning(string.Concat("AD ZONE WARNING: iPhone not reachable. adZone", this.zoneID, " not grabbing ads."));
            this.UseDefaultLoops();
            this.PrepAdTexArray();
            this.FillAdTexArrayWithDefault();
        }
    }

    public virtual IEnumerator GetAdTextures()
    {
        Debug.Log("Get XML file from server");
        this.xmlFile = new WWW(this.url);
        // Suspends the coroutine until the XML download finishes or fails.
        yield return this.xmlFile;
        if (string.IsNullOrEmpty(this.xmlFile.error)) 
        {
            Debug.Log("Got XML file from server");
            if (this.xmlFile.bytes.Length <= 0) 
            {
                Debug.LogError(string.Concat("AD ZONE ERROR:      adColony XML file size = ", this.xmlFile.bytes.Length, "     This might be a bad link string in the config file, or the XML file might be blank, null, or improperly formatted. UTF-8 is required."));
                this.UseDefaultLoops();
                this.PrepAdTexArray();
                this.FillAdTexArrayWithDefault();
            }
            else 
            {
                if (Game.DEBUG) 
                {
                    Debug.Log(this.xmlFile.text);
                }
                var parsed = Parser.Parse(this.xmlFile.text);
                this.imageURLs = Parser.GetImageURLs(parsed);
                if (this.imageURLs == null) 
                {
                    Debug.LogError("AD ZONE ERROR:      adColony XML file contained no imageURLs      please check the link string in the config file as well as the XML itself");
                    this.UseDefaultLoops();
                    this.PrepAdTexArray();
                    this.FillAdTexArrayWithDefault();
                }
                else 
                {
                    this.tapURLs = Parser.GetTapURLs(parsed);
                    if (this.tapURLs == null) 
                    {
                        Debug.LogError("AD ZONE ERROR:      adColony XML file contained no tapURLs      please check the link string in the config file as well as the XML itself");
                        this.UseDefaultLoops();
                        this.PrepAdTexArray();
                        this.FillAdTexArrayWithDefault();
                    }
                    else 
                    {
                        // maxAds must come from the new URL list before PrepAdTexArray resizes
                        // adTex to match.
                        this.UseXMLLoops(parsed);
                        this.PrepAdTexArray();
                        // Started by name, because StopCoroutine with a string, as used in
                        // PrepAdTexArray, stops only coroutines that were started with that
                        // string.
                        this.StartCoroutine("FillAdTexArrayFromServer");
                        yield return null;
                    }
                }
            }
        }
        else 
        {
            Debug.LogError(string.Concat("AD ZONE ERROR: Grabbing adColony XML file... url: ", this.xmlFile.url));
            Debug.LogError(string.Concat("AD ZONE ERROR: Grabbing adColony XML file... error: ", this.xmlFile.error));
            this.UseDefaultLoops();
            this.PrepAdTexArray();
            this.FillAdTexArrayWithDefault();
        }
    }

    public virtual void UseDefaultLoops()
    {
        this.maxAds = 1;
        this.rotateInterval = this.defaultRotateInterval;
        // A full pass over a single slot equals one rotation interval.
        this.cycleInterval = this.rotateInterval * this.maxAds;
    }

    public virtual void UseXMLLoops(ArrayList elements)
    {
        // Relies on imageURLs already holding the parsed list. With 4 URLs and an interval of 6,
        // cycleInterval is 24.
        this.maxAds = this.imageURLs.Length;
        this.rotateInterval = Parser.GetRotateInterval(elements);
        this.cycleInterval = this.rotateInterval * this.maxAds;
    }

    public virtual void PrepAdTexArray()
    {
        // Textures are recreated only when the slot count changes, so the existing textures are
        // reused across refetches of the same size. Image loading from an earlier fetch stops
        // first, as it shares the index and the arrays.
        this.StopCoroutine("FillAdTexArrayFromServer");
        if (this.adTex == null) 
        {
            this.adTex = new Texture2D[this.maxAds];
            this.i = 0;
            while (this.i < this.maxAds) 
            {
                this.adTex[this.i] = new Texture2D((int)this.texSize.x, (int)this.texSize.y);
                this.i += 1;
            }
        }
        else 
        {
            if (this.adTex.Length != this.maxAds) 
            {
                // The old textures are destroyed, and rotation starts again at the first slot, which
                // the new array still has.
                this.i = 0;
                while (this.i < this.adTex.Length) 
                {
                    GameObject.Destroy(this.adTex[this.i]);
                    this.i += 1;
                }
                this.currentAd = 1;
                this.adTex = new Texture2D[this.maxAds];
                this.i = 0;
                while (this.i < this.maxAds) 
                {
                    this.adTex[this.i] = new Texture2D((int)this.texSize.x, (int)this.texSize.y);
                    this.i += 1;
                }
            }
        }
    }

    public virtual void FillAdTexArrayWithDefault()
    {
        // Every slot gets its own copy of defaultTex, or null if there is none.
        this.i = 0;
        while (this.i < this.maxAds) 
        {
            this.SetDefaultTexture(this.i);
            this.i += 1;
        }
    }

    public virtual IEnumerator FillAdTexArrayFromServer()
    {
        // Images download one at a time, each waiting for the previous one. A failed download puts
        // the default texture in its slot, and later slots still load.
        this.imageFiles = new WWW[this.maxAds];
        this.i = 0;
        while (this.i < this.maxAds) 
        {
            this.imageFiles[this.i] = new WWW(this.imageURLs[this.i]);
            yield return this.imageFiles[this.i];
            if (string.IsNullOrEmpty(this.imageFiles[this.i].error)) 
            {
                this.SetAdTexture(this.i);
            }
            else 
            {
                this.SetDefaultTexture(this.i);
            }
            this.i += 1;
        }
        yield return null;
    }

    public virtual void SetDefaultTexture(int slot)
    {
        // The slot's old texture is destroyed before it is replaced, so every refill frees the
        // previous one.
        GameObject.Destroy(this.adTex[slot]);
        if (this.defaultTex != null) 
        {
            Debug.Log(string.Concat("Setting default texture in slot: ", slot));
            this.adTex[slot] = (Texture2D)GameObject.Instantiate(this.defaultTex);
            // Reapplies the current slot so the material never keeps a reference to the texture
            // that was just destroyed.
            this.ApplyAd();
        }
        else 
        {
            Debug.Log(string.Concat("Setting null texture in slot: ", slot));
            this.adTex[slot] = null;
            this.ApplyAd();
        }
    }

    public virtual void SetAdTexture(int slot)
    {
        // A slot left empty by a failed download with no defaultTex gets a texture again.
        if (this.adTex[slot] == null) 
        {
            this.adTex[slot] = new Texture2D((int)this.texSize.x, (int)this.texSize.y);
        }
        this.imageFiles[slot].LoadImageIntoTexture(this.adTex[slot]);
        this.adTex[slot].filterMode = FilterMode.Trilinear;
        this.adTex[slot].anisoLevel = 4;
        // Trilinear filtering, anisotropic level 4 and a negative mip bias keep the ad sharper
        // when it is viewed at an angle or from a distance.
        this.adTex[slot].mipMapBias = -1;
        // Only the slot now on display is pushed to the material. Other slots appear when RotateAd
        // reaches them.
        if ((this.currentAd - 1) == slot) 
        {
            this.adMat.mainTexture = this.adTex[this.currentAd - 1];
        }
    }

    public virtual void Tap()
    {
        // The input flag is raised before the web view opens. The URL index is the slot now on
        // display.
        this.CallingAd();
        this.ActivateURL(this.currentAd - 1);
    }

    public virtual void ActivateURL(int id)
    {
        // tapURLs stays null until a fetch parses them, so taps on a default ad only log a
        // warning.
        if (this.tapURLs == null) 
        {
            Debug.LogWarning("AD ZONE ERROR: No tapURLs[]");
        }
        else 
        {
            if (this.tapURLs[id] == String.Empty) 
            {
                Debug.LogWarning("AD ZONE ERROR: No string in tapURLs[]");
            }
            else 
            {
                var tempURL = this.tapURLs[id];
                if (Game.DEBUG) 
                {
                    Debug.Log(string.Concat("AD ZONE:         about to make a webview using url = ", tempURL));
                }
                AdColony.MakeMyWebView(tempURL);
            }
        }
    }

    public virtual void CallingAd()
    {
        Game.INPUT.SetCallingAd(true);
        // Repeated taps each schedule their own reset, and the first one to run clears the flag.
        this.Invoke("DoneCallingAd", 0.5f);
    }

    public virtual void DoneCallingAd()
    {
        Game.INPUT.SetCallingAd(false);
    }

}
