/*
 * Fires projectiles from this object on a repeating timer. Start waits OffsetTime, then starts
 * either single-shot mode (shoot0) or three-shot burst mode (shoot1). Each of those ends by
 * starting shootloopcheck, which waits DelayTime and starts the next shot, so one coroutine hands
 * off to the next and the cycle repeats. Only the first enabled colour among Blue, Red and Purple
 * is fired, and every projectile gets SpeedX and SpeedY as its x and y velocity.
 */
using System;

[Serializable]
public class ShootingGun : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Prefabs are cloned at this object's position and rotation, one clone per shot.
	/// </summary>
	public UnityEngine.Rigidbody bulletblueprefab;

	public UnityEngine.Rigidbody bulletredprefab;

	public UnityEngine.Rigidbody bulletpurpleprefab;

	/// <summary>
	/// The colour switches are checked in the order Blue, Red, Purple, and the first true one wins:
	/// with Blue and Red both set, only blue is fired.
	/// </summary>
	public bool Blue;

	public bool Red;

	public bool Purple;

	/// <summary>
	/// Seconds waited after a single shot, or after the last shot of a burst, before the next cycle
	/// starts.
	/// </summary>
	public float DelayTime;

	/// <summary>
	/// Seconds waited once, before the very first shot.
	/// </summary>
	public float OffsetTime;

	/// <summary>
	/// Selects burst mode (shoot1) over single shots (shoot0). It is read again at the start of
	/// every cycle, so changing it at run time switches the mode from the next cycle on.
	/// </summary>
	public bool SpecialPattern;

	/// <summary>
	/// SpeedX and SpeedY become the x and y velocity of every spawned projectile; the z component
	/// keeps whatever the fresh body already has.
	/// </summary>
	public float SpeedX;

	public float SpeedY;

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new UnityEngine.WaitForSeconds(this.OffsetTime);
		if (!this.SpecialPattern)
		{
			this.StartCoroutine_Auto(this.shoot0());
		}
		// Exactly one of the two branches runs.
		if (this.SpecialPattern)
		{
			this.StartCoroutine_Auto(this.shoot1());
		}
	}

	/// <summary>
	/// Because shoot0 contains no yield, it is an ordinary method: its body runs as soon as
	/// shoot0() is evaluated, and StartCoroutine_Auto only receives the empty enumerator it
	/// returns. Each cycle spawns at most one projectile and then schedules the next, so with
	/// DelayTime 2 the shots come 2 s apart.
	/// </summary>
	public virtual System.Collections.IEnumerator shoot0()
	{
		if (this.Blue)
		{
			UnityEngine.Rigidbody blueBullet = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletblueprefab, this.transform.position, this.transform.rotation);
			// Velocity is a struct returned by copy, so each component is changed on a local and
			// written back. x and y are set in two separate read-modify-write steps.
			UnityEngine.Vector3 blueVelocity = blueBullet.velocity;
			blueVelocity.x = this.SpeedX;
			blueBullet.velocity = blueVelocity;
			blueVelocity = blueBullet.velocity;
			blueVelocity.y = this.SpeedY;
			blueBullet.velocity = blueVelocity;
		}
		else
		{
			if (this.Red)
			{
				UnityEngine.Rigidbody redBullet = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletredprefab, this.transform.position, this.transform.rotation);
				UnityEngine.Vector3 redVelocity = redBullet.velocity;
				redVelocity.x = this.SpeedX;
				redBullet.velocity = redVelocity;
				redVelocity = redBullet.velocity;
				redVelocity.y = this.SpeedY;
				redBullet.velocity = redVelocity;
			}
			else
			{
				if (this.Purple)
				{
					UnityEngine.Rigidbody purpleBullet = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletpurpleprefab, this.transform.position, this.transform.rotation);
					UnityEngine.Vector3 purpleVelocity = purpleBullet.velocity;
					purpleVelocity.x = this.SpeedX;
					purpleBullet.velocity = purpleVelocity;
					purpleVelocity = purpleBullet.velocity;
					purpleVelocity.y = this.SpeedY;
					purpleBullet.velocity = purpleVelocity;
				}
			}
		}
		// This runs whether or not any colour was enabled, so the timer keeps cycling even when
		// nothing fires.
		this.StartCoroutine_Auto(this.shootloopcheck());
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Burst mode: three projectiles of the first enabled colour, 0.4 s apart. With DelayTime 1,
	/// bursts start 0.8 + 1 = 1.8 s apart. If no colour is set nothing is spawned but the loop
	/// still continues.
	/// </summary>
	public virtual System.Collections.IEnumerator shoot1()
	{
		if (this.Blue)
		{
			UnityEngine.Rigidbody blueBullet0 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletblueprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 blueVelocity0 = blueBullet0.velocity;
			blueVelocity0.x = this.SpeedX;
			blueBullet0.velocity = blueVelocity0;
			blueVelocity0 = blueBullet0.velocity;
			blueVelocity0.y = this.SpeedY;
			blueBullet0.velocity = blueVelocity0;
			// Shots within a burst are a fixed 0.4 s apart, independent of DelayTime.
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody blueBullet1 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletblueprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 blueVelocity1 = blueBullet1.velocity;
			blueVelocity1.x = this.SpeedX;
			blueBullet1.velocity = blueVelocity1;
			blueVelocity1 = blueBullet1.velocity;
			blueVelocity1.y = this.SpeedY;
			blueBullet1.velocity = blueVelocity1;
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody blueBullet2 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletblueprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 blueVelocity2 = blueBullet2.velocity;
			blueVelocity2.x = this.SpeedX;
			blueBullet2.velocity = blueVelocity2;
			blueVelocity2 = blueBullet2.velocity;
			blueVelocity2.y = this.SpeedY;
			blueBullet2.velocity = blueVelocity2;
			// The next cycle is scheduled only after the third shot, so DelayTime counts from the
			// end of the burst, not from its start.
			this.StartCoroutine_Auto(this.shootloopcheck());
		}
		else if (this.Red)
		{
			UnityEngine.Rigidbody redBullet0 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletredprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 redVelocity0 = redBullet0.velocity;
			redVelocity0.x = this.SpeedX;
			redBullet0.velocity = redVelocity0;
			redVelocity0 = redBullet0.velocity;
			redVelocity0.y = this.SpeedY;
			redBullet0.velocity = redVelocity0;
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody redBullet1 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletredprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 redVelocity1 = redBullet1.velocity;
			redVelocity1.x = this.SpeedX;
			redBullet1.velocity = redVelocity1;
			redVelocity1 = redBullet1.velocity;
			redVelocity1.y = this.SpeedY;
			redBullet1.velocity = redVelocity1;
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody redBullet2 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletredprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 redVelocity2 = redBullet2.velocity;
			redVelocity2.x = this.SpeedX;
			redBullet2.velocity = redVelocity2;
			redVelocity2 = redBullet2.velocity;
			redVelocity2.y = this.SpeedY;
			redBullet2.velocity = redVelocity2;
			this.StartCoroutine_Auto(this.shootloopcheck());
		}
		else if (this.Purple)
		{
			UnityEngine.Rigidbody purpleBullet0 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletpurpleprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 purpleVelocity0 = purpleBullet0.velocity;
			purpleVelocity0.x = this.SpeedX;
			purpleBullet0.velocity = purpleVelocity0;
			purpleVelocity0 = purpleBullet0.velocity;
			purpleVelocity0.y = this.SpeedY;
			purpleBullet0.velocity = purpleVelocity0;
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody purpleBullet1 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletpurpleprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 purpleVelocity1 = purpleBullet1.velocity;
			purpleVelocity1.x = this.SpeedX;
			purpleBullet1.velocity = purpleVelocity1;
			purpleVelocity1 = purpleBullet1.velocity;
			purpleVelocity1.y = this.SpeedY;
			purpleBullet1.velocity = purpleVelocity1;
			yield return new UnityEngine.WaitForSeconds(0.4f);

			UnityEngine.Rigidbody purpleBullet2 = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(this.bulletpurpleprefab, this.transform.position, this.transform.rotation);
			UnityEngine.Vector3 purpleVelocity2 = purpleBullet2.velocity;
			purpleVelocity2.x = this.SpeedX;
			purpleBullet2.velocity = purpleVelocity2;
			purpleVelocity2 = purpleBullet2.velocity;
			purpleVelocity2.y = this.SpeedY;
			purpleBullet2.velocity = purpleVelocity2;
			this.StartCoroutine_Auto(this.shootloopcheck());
		}
		else
		{
			this.StartCoroutine_Auto(this.shootloopcheck());
		}
	}

	/// <summary>
	/// Each cycle starts exactly one follow-up coroutine, so a single firing chain stays active at
	/// a time.
	/// </summary>
	public virtual System.Collections.IEnumerator shootloopcheck()
	{
		yield return new UnityEngine.WaitForSeconds(this.DelayTime);
		// SpecialPattern is read here rather than cached, which is what lets the mode change
		// between cycles.
		if (!this.SpecialPattern)
		{
			this.StartCoroutine_Auto(this.shoot0());
		}
		if (this.SpecialPattern)
		{
			this.StartCoroutine_Auto(this.shoot1());
		}
	}
}
