/*
 * Adds points to the player's GUIScript score4 and plays a sound. LevelUp pushes this object
 * farther away.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class ScoreKeeper : MonoBehaviour
{
	public Transform player;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void AddPoints(int points)
	{
		((GUIScript)player.gameObject.GetComponent(typeof(GUIScript))).score4 += points;
		GetComponent<AudioSource>().Play();
	}

	public virtual void LevelUp()
	{
		// Each call moves it 15 units back along its forward axis.
		transform.position -= transform.forward * 15;
	}

	public virtual void Main()
	{
	}
}
