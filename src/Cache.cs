/*
 * Component with no behaviour: an empty constructor and an empty Main.
 */
using System;
using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class Cache : MonoBehaviour
{
	public Cache()
	{
	}

	public virtual void Main()
	{
	}
}
