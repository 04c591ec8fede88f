/*
 * While GameCore.isStarting is nonzero, moves an arrows object and fades a material in and out
 * over about 100 physics steps, then clears that flag.
 */
using UnityEngine;



[System.Serializable]
public class b : MonoBehaviour
{
		public Material runMat;
		public GameObject arrows;
		private float currentStatus;
		
		public virtual void  FixedUpdate (){
			if (GameCore.isStarting != 0) {
				
				// Maps progress from 0 to 1 onto -1 to 1, so the arrows sweep from local y -1 up
				// to +1.
				float cycleStatus = currentStatus * 2 - 1;
				
				
				Color tintColor;
				Vector3 localPosition = arrows.transform.localPosition;
				localPosition.y = cycleStatus;
				arrows.transform.localPosition = localPosition;
				tintColor = runMat.GetColor ("_TintColor");
				// Alpha peaks at 0.3 midway and is 0 at both ends; at progress 0.25, cycleStatus
				// is -0.5 and alpha is 0.15.
				tintColor.a = (Mathf.Abs (Mathf.Abs (cycleStatus) - 1)) * 0.3f;
				runMat.SetColor ("_TintColor", tintColor);
				
				currentStatus += 0.01f;
				
				if (currentStatus > 1) {
					currentStatus = 0;
					GameCore.isStarting = 0;
				}
				
			}
		}
		
		public virtual void  resetArrows ()
		{
			int newYPos = -1;
			Vector3 position = arrows.transform.position;
			// Sets world y to -1, unlike FixedUpdate, which moves local y.
			position.y = newYPos;
			arrows.transform.position = position;
		}
	}
