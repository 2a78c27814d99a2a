/*
 * Spawns enemies on a shrinking random interval and keeps them in a list. Each frame it turns an
 * arrow toward the nearest listed enemy that is farther than 6 units. The list also lets
 * DestroyAll remove every spawned enemy at once.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class EnemieSpawner : MonoBehaviour
{
	public float timer;

	public float nextenemy;

	public Transform prefab;

	public UnityScript.Lang.Array array;

	public Quaternion temprotation;

	public Transform arrow;

	public EnemieSpawner()
	{
		nextenemy = 10f;
		array = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		temprotation = transform.rotation;
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (timer > nextenemy)
		{
			// The tilt is offset by -20 to 40 degrees and the heading by -60 to 60 degrees,
			// relative to the rotation stored in Start.
			Quaternion rotation = Quaternion.Euler(temprotation.eulerAngles.x + UnityEngine.Random.Range(-20f, 40f), temprotation.eulerAngles.y + UnityEngine.Random.Range(-60f, 60f), temprotation.eulerAngles.z);
			Transform enemy = (Transform)UnityEngine.Object.Instantiate(prefab, transform.position, rotation);
			// Moves the spawn 50 units back along the enemy's own forward axis, so moving forward
			// brings it back toward the spawner.
			enemy.position -= enemy.forward * 50;
			array.Add(enemy.gameObject);
			timer = 0;
			if (nextenemy > 3)
			{
				// For example, 10 becomes a value between 9.5 and 10.25, so on average the
				// interval shrinks by 0.125 per spawn.
				nextenemy = UnityEngine.Random.Range(nextenemy - 0.5f, nextenemy + 0.25f);
			}
			else
			{
				// This is the integer overload, which excludes the maximum, so it always yields 3.
				nextenemy = UnityEngine.Random.Range(3, 4);
			}
		}
		if (array.length > 0)
		{
			Transform nearest = null;
			float dist = 100;
			for (int i = 0; i < array.length; i++)
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[i], null))
				{
					// Stepping i back makes sure the entry shifted into slot i is still checked.
					array.RemoveAt(i);
					i--;
					continue;
				}
				GameObject o = array[i] as GameObject;
				// Keeps the smallest distance below the starting bound of 100, skipping enemies
				// within 6 units.
				if (!(((Enemy)o.GetComponent(typeof(Enemy))).distance >= dist) && !(((Enemy)o.GetComponent(typeof(Enemy))).distance <= 6))
				{
					dist = ((Enemy)o.GetComponent(typeof(Enemy))).distance;
					nearest = o.transform;
				}
			}
			if (nearest != null)
			{
				// Uses the arrow's own height, so it turns only around the vertical axis.
				arrow.LookAt(new Vector3(nearest.position.x, arrow.position.y, nearest.position.z));
			}
		}
	}

	public virtual void DestroyAll()
	{
		for (; array.length > 0; array.RemoveAt(0))
		{
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[0], null))
			{
				UnityEngine.Object.Destroy((UnityEngine.Object)array[0]);
			}
		}
	}

	public virtual void Main()
	{
	}
}
