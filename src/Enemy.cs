/*
 * Flies an enemy forward and plays its sound at random intervals. It reports its distance from the
 * world origin for the spawner's arrow. It costs the player a life when it comes within 4 units. A
 * bullet collision adds score, spawns the prefab effect and removes both objects.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class Enemy : MonoBehaviour
{
	public float speed;

	public Transform player;

	private bool sound;

	public Transform prefab;

	public float distance;

	public Enemy()
	{
		speed = 5f;
	}

	public virtual IEnumerator Start()
	{
		player = transform.Find("/CardboardMain/Head/Main Camera");
		// A random 0–2 second delay staggers the first sound across enemies.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 2f));
		this.StartCoroutine(PlaySound());
	}

	public virtual void Update()
	{
		if (sound)
		{
			sound = false;
			// PlaySound sets the flag after 1 to 3.5 seconds, so the sound repeats as long as the
			// enemy exists.
			this.StartCoroutine(PlaySound());
		}
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		distance = Vector3.Distance(transform.position, Vector3.zero);
		if (distance >= 4)
		{
			return;
		}
		((GUIScript)player.gameObject.GetComponent(typeof(GUIScript))).lifes -= 1;
		UnityEngine.Object.Destroy(gameObject);
		if (((GUIScript)player.gameObject.GetComponent(typeof(GUIScript))).lifes < 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Treffer");
		if (collision.gameObject.tag == "Bullet")
		{
			((GUIScript)player.gameObject.GetComponent(typeof(GUIScript))).score += 1;
			UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(collision.gameObject);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual IEnumerator PlaySound()
	{
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3.5f));
		sound = true;
	}

	public virtual void Main()
	{
	}
}
