/*
 * Drives a gravity well. It pulls rigidbodies inside its trigger, captures them into an orbit, and
 * periodically pulses a shock ring that throws them back out. FixedUpdate spins the mesh and keeps
 * the ring facing the camera. On a timer it also grows and fades the ring, while shockDist grows
 * alongside it. OnTriggerStay handles the pull, capture, orbit upkeep and shock push, and
 * coordinates with other wells through the shared GameCore.inOrbit and GameCore.orbitCenter. A
 * value of 0 lets wells pull and capture, 1 keeps the captured body orbiting, and 2, set by the
 * shock, matches neither switch case here.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Sun_BlueDwarf_Grav : MonoBehaviour
{
	public float gravMass = 100f;
	public int gravConst = 10;
	public int gravFalloff = 2;
	public int orbitSpeed = 450;
	public int escapeVel = 25;
	public float orbitDistance = 3f;
	public AudioClip reboundSound;
	private int finalOrbitSpeed;
	private int approachDirection = 1;
	private Vector2 velocity;
	private int hasSpawned;
	public Color colorStart = new Color(1f, 0.5f, 0f, 1f);
	public Color colorEnd = new Color(1f, 0.5f, 0f, 0f);
	private Color colorStored = new Color(1f, 0.5f, 0f, 1f);
	private float shockDist = 0.2f;
	public ParticleEmitter haloPart;
	public int pushSpeed = 1500;
	public Transform ringBlast;
	public float pulseDelay = 1f;
	private float nextPulse;
	public int isPulsing;
	private float startScale = 0.02f;
	private float startTweak = 0.2f;
	public int endScale = 3;
	public int directionRot = 3;
	public Transform planMesh;

	public Sun_BlueDwarf_Grav()
	{
	}

	public virtual void Start()
	{
		// A random first delay between 0 and pulseDelay staggers the first pulse of each well.
		nextPulse = UnityEngine.Random.Range(0, pulseDelay) + Time.time;
		colorStored = colorStart;
		// Replaces the inspector's directionRot with a spin in one direction or the other, chosen
		// at random.
		int choice = UnityEngine.Random.Range(0, 2);
		switch (choice)
		{
			case 0:
				directionRot = UnityEngine.Random.Range(-15, -25);
				break;
			case 1:
				directionRot = UnityEngine.Random.Range(15, 25);
				break;
			default:
				break;
		}
	}

	public virtual void FixedUpdate()
	{
		// The mesh turns by directionRot degrees per second about its forward axis.
		planMesh.Rotate(Vector3.forward * directionRot * Time.deltaTime);
		ringBlast.LookAt(Camera.main.gameObject.transform, new Vector3(0f, 1f, 0f));
		if (isPulsing == 0 && Time.time > nextPulse)
		{
			// isPulsing stays 1 until the ring passes endScale, so each pulse plays out fully
			// before the timer is checked again.
			isPulsing = 1;
			haloPart.Emit();
			if (GameCore.soundOn == 1)
			{
				audio.Play();
			}
		}
		if (isPulsing != 0)
		{
			// After a reset the ring starts at 0.5 and grows 0.02 per step. It passes endScale 3
			// after 126 steps, by which time shockDist has grown from 0.2 to about 6.5.
			shockDist = shockDist + 0.05f;
			// colorStart is overwritten with the current tint each step. The fade itself reads
			// only colorStored and colorEnd.
			this.colorStart = ringBlast.renderer.material.GetVector("_TintColor");
			// The tint moves from colorStored toward colorEnd, whose alpha is 0, by startTweak.
			// startTweak rises 0.005 per step from 0.2 and reaches about 0.83 by the time the ring
			// resets.
			ringBlast.renderer.material.SetVector("_TintColor", (Vector4) Color.Lerp(colorStored, colorEnd, startTweak));
			ringBlast.localScale = ringBlast.localScale + new Vector3(startScale, startScale, startScale);
			startTweak = startTweak + 0.005f;
			if (ringBlast.localScale.x > (float) endScale)
			{
				// The reset restores the ring's scale and tint, shockDist and startTweak, and
				// schedules the next pulse pulseDelay seconds later.
				ringBlast.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				startScale = 0.02f;
				ringBlast.renderer.material.SetVector("_TintColor", (Vector4) colorStored);
				startTweak = 0.2f;
				nextPulse = Time.time + pulseDelay;
				isPulsing = 0;
				shockDist = 0.2f;
			}
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// Only colliders with an attached rigidbody are affected.
		if ((bool) other.attachedRigidbody)
		{
			float dist = Vector3.Distance(this.transform.position, other.transform.position);
			// The shock applies inside shockDist, but only when nothing is orbiting or when this
			// well is the current orbit center. The center is compared by position.
			if (dist <= shockDist && (GameCore.inOrbit == 0 || GameCore.orbitCenter.transform.position == this.transform.position))
			{
				GameCore.inOrbit = 2;
				// The body's speed is cut to a third before the outward push, so the push
				// dominates its motion.
				other.rigidbody.velocity = other.rigidbody.velocity / 3f;
				Vector3 pushDir = other.transform.position - this.transform.position;
				pushDir = pushDir.normalized;
				other.rigidbody.AddForce(pushDir * pushSpeed);
				if (GameCore.soundOn == 1)
				{
					audio.PlayOneShot(reboundSound);
				}
			}
			switch (GameCore.inOrbit)
			{
				case 0:
				{
					// The pull follows F = gravConst * gravMass * mass / distance^gravFalloff.
					// With the defaults, a body of mass 1 at distance 5 gets 10 * 100 / 25 = 40.
					if (dist >= orbitDistance)
					{
						Vector3 pullDir = this.transform.position - other.transform.position;
						float force = gravConst * gravMass * other.rigidbody.mass / Mathf.Pow(Vector3.Distance(this.transform.position, other.transform.position), gravFalloff);
						other.rigidbody.AddForce(pullDir.normalized * force);
					}
					else if (dist < orbitDistance)
					{
						// Parenting the body to this transform lets this well's own rotation carry
						// the body around it.
						other.transform.parent = this.transform;
						Vector3 localCenter = other.transform.InverseTransformPoint(this.transform.position);
						// The center's side in the body's local frame sets the orbit direction. A
						// center at x >= 0 gives -1, and a center at x < 0 gives 1.
						if (localCenter.x >= 0)
						{
							approachDirection = -1;
						}
						else if (localCenter.x < 0)
						{
							approachDirection = 1;
						}
						other.rigidbody.velocity = Vector3.zero;
						finalOrbitSpeed = checked(orbitSpeed * approachDirection);
						GameCore.orbitCenter = this.gameObject;
						// The score is the height above GameCore.scoreStart divided by 10 and
						// truncated, and it is kept only if higher. For example, y 250 with
						// scoreStart 50 gives 20.
						float height = this.transform.position.y - GameCore.scoreStart;
						int heightScore = checked((int)(height / 10));
						GameCore.score = Mathf.Max(GameCore.score, heightScore);
						GameCore.exitDistance = orbitDistance + 1f;
						GameCore.inOrbit = 1;
					}
					break;
				}
				case 1:
				{
					// Every well's trigger sees the shared state, so only the well within 1 unit
					// of orbitCenter, meaning the center itself, does orbit upkeep.
					float centerDist = Vector3.Distance(this.transform.position, GameCore.orbitCenter.transform.position);
					if (centerDist <= 1)
					{
						float orbitDist = Vector3.Distance(other.transform.position, GameCore.orbitCenter.transform.position);
						// The orbit band is orbitDistance plus or minus 0.2. Beyond it, the body
						// is smoothed toward the center over about 0.3 seconds. Inside it, the
						// body is pushed out to exactly orbitDistance along its local direction.
						if (orbitDist > orbitDistance + 0.2f)
						{
							float newY = Mathf.SmoothDamp(other.transform.position.y, GameCore.orbitCenter.transform.position.y, ref velocity.y, 0.3f);
							Vector3 position = other.transform.position;
							position.y = newY;
							other.transform.position = position;
							float newX = Mathf.SmoothDamp(other.transform.position.x, GameCore.orbitCenter.transform.position.x, ref velocity.x, 0.3f);
							Vector3 position2 = other.transform.position;
							position2.x = newX;
							other.transform.position = position2;
						}
						else if (orbitDist < orbitDistance - 0.2f)
						{
							Vector3 localPosition = other.transform.localPosition;
							localPosition = localPosition.normalized * orbitDistance;
							other.transform.localPosition = localPosition;
						}
						other.transform.parent = this.transform;
						// The orbit comes from rotating this well itself at finalOrbitSpeed
						// degrees per second, 450 by default, with the parented body carried
						// along.
						this.transform.Rotate(Vector3.forward * (Time.deltaTime * finalOrbitSpeed));
						// After LookAt, a 180 degree flip on one side of the center, chosen by
						// approachDirection, keeps the body's facing consistent all the way round.
						other.transform.LookAt(this.transform.position);
						Vector3 offset = other.transform.position - this.transform.position;
						switch (approachDirection)
						{
							case 1:
							{
								if (offset.x <= 0)
								{
									other.transform.Rotate(0f, 0f, 180f);
								}
								break;
							}
							case -1:
							{
								if (offset.x > 0)
								{
									other.transform.Rotate(0f, 0f, 180f);
								}
								break;
							}
						}
					}
					break;
				}
			}
		}
	}
}
