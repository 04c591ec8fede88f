/*
 * Plays this object's audio at start only when GameCore.soundOn is 1, and copies its own height
 * each frame into a shared static.
 */
using UnityEngine;

public class DestroyerOfWorlds : MonoBehaviour
{
		public static int minYPos = -100;

		// Use this for initialization
		public virtual void  Start (){
				if (GameCore.soundOn == 1)
						TurnOn ();
		}

		/// <summary>
		/// Runs after every Update, so minYPos holds this object's height for the current frame,
		/// truncated toward zero (for example 12.7 becomes 12).
		/// </summary>
		public virtual void  LateUpdate (){
				minYPos = (int)transform.position.y;
		}
	
		public virtual void  TurnOn (){
				audio.Play ();
		}
	
		public virtual void  TurnOff (){
				audio.Stop ();
		}
}
