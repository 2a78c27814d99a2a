/*
 * Moves a fired projectile straight ahead and checks each frame for a hit on a tagged target. The
 * frame's movement is tested with a raycast. A hit stops the bullet, sends the tag's number as
 * points to the ScoreKeeper on scheibe, and destroys the bullet.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class Bullet : MonoBehaviour
{
	public float speed;

	private float time;

	public Vector3 lastposition;

	public Transform scheibe;

	public bool stop;

	public Bullet()
	{
		speed = 5f;
	}

	public virtual void Start()
	{
		GetComponent<AudioSource>().Play();
	}

	public virtual void Update()
	{
		if (!stop)
		{
			RaycastHit hit;
			// The ray runs back from the current position to the previous frame's position, over
			// the path moved since then.
			if (Physics.Raycast(transform.position, lastposition - transform.position, out hit, Vector3.Distance(lastposition, transform.position)))
			{
				// Only these six tags count, and each is later parsed as an integer point value,
				// so any other tag is ignored.
				if (hit.transform.tag == "1" || hit.transform.tag == "2" || hit.transform.tag == "4" || hit.transform.tag == "6" || hit.transform.tag == "8" || hit.transform.tag == "12")
				{
					stop = true;
					Debug.Log("Hit " + int.Parse(hit.transform.tag));
					((ScoreKeeper)scheibe.gameObject.GetComponent(typeof(ScoreKeeper))).AddPoints(int.Parse(hit.transform.tag));
					transform.position = hit.transform.position;
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			// Must be stored before the Translate below, so next frame's ray covers exactly this
			// frame's movement.
			lastposition = transform.position;
			time += Time.deltaTime;
			// The bullet lives at most just over 3 seconds, so at the default speed of 5 it
			// travels about 15 units.
			if (time > 3f)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}
	}

	public virtual void Main()
	{
	}
}
