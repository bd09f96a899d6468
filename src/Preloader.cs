/*
 * Waits delay seconds after start, then loads the scene at build index 1.
 */
using System;
using UnityEngine;
[Serializable]
public class Preloader : MonoBehaviour
{
    public  float timer;
    public  float delay;
    public  bool delaying;
    private  GUITexture loadBar;
    public virtual  void Awake()
    {
        loadBar = guiTexture;
    }
    public virtual  void Start()
    {
        timer = 0;
        delaying = true;
    }
    public virtual  void Update()
    {
        if (delaying) {
            timer += Time.deltaTime;
        }
        // With delay 0 or less this passes on the first Update, so the load happens at once.
        if (!(timer < delay)) {
            delaying = false;
            CheckCache();
        }
    }
    public virtual  void CheckCache()
    {
        Application.LoadLevel(1);
    }
}
