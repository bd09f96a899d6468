/*
 * Copies the parent's world position onto this object every frame, so it follows the parent
 * without rotating.
 */
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class BlobShadow : MonoBehaviour
{
    public GameObject parent;


    public BlobShadow()
    {
    }

    public virtual void Update()
    {
        transform.position = parent.transform.position;
    }

    public virtual void Main()
    {
    }
}
