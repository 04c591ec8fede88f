/*
 * Breaks or hides a gravity-well object in one of three ways, picked by canBreak. In mode 1, Awake
 * fetches a pool of broken copies of the mesh, chosen by breakType. BlowMe and BreakMe destroy the
 * object: mode 0 spawns explosion particles, mode 1 shows a pooled broken copy in place of the
 * mesh, and mode 2 drives the LavaPlanet animation on the mesh. BreakMe also releases the player
 * when the player is orbiting this object. Update hides the object once it falls below the lower
 * bound in DestroyerOfWorlds.
 */
using UnityEngine;
using System;

[Serializable]
public class GravitySuicide : MonoBehaviour {
	public Transform gravMesh;
	public GameObject gravCollider;
	/// <summary>
	/// Set only in Awake and only in mode 1. It is read by case 1 of BlowMe and BreakMe.
	/// </summary>
	private ObjectPoolS brokePool;
	public String animBlow;
	public String animBreak;
	/// <summary>
	/// Selects the destruction path: 0 is a particle burst, 1 is a pooled broken mesh, and 2 is the
	/// LavaPlanet shatter animation.
	/// </summary>
	public int canBreak = 1;
	public int breakType;
	public ParticleEmitter explPart;
	private int isBroken;
	private int isKilled;
	public GameObject lavaPlanet;
	
// Awake
	public void Awake() {
		if (canBreak == 1) {
			GameObject objPoolObj = GameObject.FindWithTag ("ObjectPool");
			// The object tagged ObjectPool must exist. breakType then picks one of its ten
			// sub-pools, and any value outside 0 to 9 leaves brokePool unassigned.
			ObjectPool objPopPool = objPoolObj.GetComponent(typeof(ObjectPool)) as ObjectPool;
			
			switch (breakType) {
			case 0:
				brokePool = objPopPool.brokeM.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 1:
				brokePool = objPopPool.brokeMBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 2:
				brokePool = objPopPool.brokeMRus.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 3:
				brokePool = objPopPool.brokeMSpe.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 4:
				brokePool = objPopPool.brokeMVio.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 5:
				brokePool = objPopPool.brokePBlu.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 6:
				brokePool = objPopPool.brokePEar.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 7:
				brokePool = objPopPool.brokePMar.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 8:
				brokePool = objPopPool.brokePOdd.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			case 9:
				brokePool = objPopPool.brokePSan.GetComponent(typeof(ObjectPoolS)) as ObjectPoolS;
				break;
			}
		}
	}
	
	// Need a update statement
	public void Update() {
		// Hides the object once it sits more than 5 units below DestroyerOfWorlds.minYPos, for
		// example below y = 15 when minYPos is 20.
		if (transform.position.y < DestroyerOfWorlds.minYPos - 5 && isKilled == 0) {
			KillMe();
		}
	}
// Killme function to hide things	
	public void KillMe() {
		// In mode 2, the linked LavaPlanet gets isExploding reset to 0 before the object is
		// hidden, so it can explode again when reused.
		if (canBreak == 2) {
			LavaPlanet lavaScript = lavaPlanet.GetComponent(typeof(LavaPlanet)) as LavaPlanet;
			lavaScript.ResetMe();
		}
		gameObject.SetActiveRecursively (false);
	}
		
// blow out the whole God damn thing...
	public void BlowMe() {				
		switch (canBreak) {
		case 0:
			GameObject camObject;
			camObject = Camera.main.gameObject;
			Vector3 camPos = camObject.transform.position - transform.position;
			// Places the particles 3 units from the object toward the camera. With the object at
			// the origin and the camera at (0,0,-10), they spawn at (0,0,-3).
			camPos = camPos.normalized * 3 + transform.position;
			
			ParticleEmitter action = Instantiate (explPart, camPos, Quaternion.identity) as ParticleEmitter;
		
			gravCollider.gameObject.active = false;
			break;
		
		case 1:
			// Takes the first inactive pooled copy. If every copy is active, nothing spawns and
			// the intact mesh stays visible.
			for (int i = 0; i < brokePool.objPool.Length; i++) {
				if (brokePool.objPool[i].active == false) {
					brokePool.objPool[i].SetActiveRecursively (true);
					brokePool.objPool[i].transform.position = gravMesh.position;
					brokePool.objPool[i].transform.rotation = gravMesh.rotation;
					
					gravMesh.gameObject.active = false;
		
					brokePool.objPool[i].animation.Play (animBlow);
					// A normalized speed of 0.05 makes the whole clip take about 20 seconds.
					brokePool.objPool[i].animation[animBlow].normalizedSpeed = 0.05f;
		
					break;
				}
			}
			
			// The collider is switched off even when no pooled copy was found.
			gravCollider.gameObject.active = false;
			break;
		
		case 2:
			LavaPlanet planScr = null;
			planScr = gravMesh.gameObject.GetComponent (typeof (LavaPlanet)) as LavaPlanet;
			planScr.planMesh.animation.Blend ("ShatterP2");
			planScr.isExploding = 1;
			planScr.haloPart.Emit ();
			break;
		}
	}
	
// This thing breaks, dummy!
	public void BreakMe() {
		GameObject player = null;
		float ringDist = 0.0f;
		
		switch (canBreak) {
		case 0:
			if (GameCore.gameState == 3) {
				ringDist = Vector3.Distance (transform.position, GameCore.orbitCenter.transform.position);
				
				// The player is only released if this object is the current orbit center, tested
				// as being within 1 unit of it. Setting inOrbit to 2 and unparenting frees the
				// player from the rotating well.
				if (ringDist <= 1) {
					GameCore.inOrbit = 2;
					player = GameObject.FindWithTag ("Player");
					player.transform.parent = null;
				}
			}
			
			GameObject camObject;
			camObject = Camera.main.gameObject;
			Vector3 camPos = camObject.transform.position - transform.position;
			camPos = camPos.normalized * 3 + transform.position;
			ParticleEmitter action = null;
			action = Instantiate (explPart, camPos, Quaternion.identity) as ParticleEmitter;
		
			break;
		
		case 1:
			if (GameCore.gameState == 3) {
				ringDist = Vector3.Distance (transform.position, GameCore.orbitCenter.transform.position);
				
				if (ringDist <= 1) {
					GameCore.inOrbit = 2;
					player = GameObject.FindWithTag ("Player");
					player.transform.parent = null;
				}
			}
			
			for (int i = 0; i < brokePool.objPool.Length; i++) {
				if (brokePool.objPool[i].active == false) {
					brokePool.objPool[i].SetActiveRecursively (true);
					brokePool.objPool[i].transform.position = gravMesh.position;
					brokePool.objPool[i].transform.rotation = gravMesh.rotation;
					
					gravMesh.gameObject.active = false;
					
					brokePool.objPool[i].animation.Play (animBreak);
					brokePool.objPool[i].animation[animBreak].normalizedSpeed = 0.05f;
					break;
				}
			}
			break;
		
		case 2:
			LavaPlanet planScr = null;
			planScr = gravMesh.gameObject.GetComponent (typeof (LavaPlanet)) as LavaPlanet;
			planScr.planMesh.animation.Blend ("Breakup");
			planScr.planMesh.animation["Breakup"].normalizedSpeed = 0.05f;
			planScr.isExploding = 1;
			planScr.haloPart.Emit ();
			break;
		}
	}
}
