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
		((Component)this).GetComponent<AudioSource>().Play();
	}

	public virtual void Update()
	{
		if (!stop)
		{
			RaycastHit hit;
			hit = default(RaycastHit);
			// The ray runs back from the current position to the previous frame's position, over
			// the path moved since then.
			if (Physics.Raycast(((Component)this).transform.position, lastposition - ((Component)this).transform.position, out hit, Vector3.Distance(lastposition, ((Component)this).transform.position)))
			{
				// Only these tags count. Each one is also a whole number that int.Parse turns into
				// the points awarded.
				if (((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "1" || ((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "2" || ((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "4" || ((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "6" || ((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "8" || ((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag == "12")
				{
					// Set first so no later frame scores this bullet again. Destroy only takes
					// effect at the end of the frame.
					stop = true;
					Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Hit ", int.Parse(((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag)));
					((ScoreKeeper)((Component)scheibe).gameObject.GetComponent(typeof(ScoreKeeper))).AddPoints(int.Parse(((Component)((Component)((RaycastHit)hit).transform).gameObject.transform).gameObject.tag));
					((Component)this).transform.position = ((RaycastHit)hit).transform.position;
					UnityEngine.Object.Destroy(((Component)this).gameObject);
				}
			}
			lastposition = ((Component)this).transform.position;
			time += Time.deltaTime;
			// At the default speed of 5, a bullet travels about 15 units in its 3 seconds of life.
			if (time > 3f)
			{
				UnityEngine.Object.Destroy(((Component)this).gameObject);
			}
			((Component)this).transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}
	}

	public virtual void Main()
	{
	}
}
