/*
 * Button handlers for a menu: one opens a store page, pause freezes game time and resume restores
 * normal speed.
 */
using UnityEngine;



[System.Serializable]
public class GUIGeneric : MonoBehaviour
{
		public GameObject pauseButton;

		
		public virtual void  RemoveAds ()
		{
			Application.OpenURL ("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APP_STORE_ID&mt=8");
		}
		
		public virtual void  MoreGames ()
		{
		}
		
		public virtual void  GameCenter ()
		{
		}
		
		public virtual void  PauseReturn ()
		{
			Time.timeScale = 1;
		}
		
		/// <summary>
		/// The game state is logged before timeScale becomes 0, which stops FixedUpdate and any
		/// time-scaled motion until PauseReturn runs.
		/// </summary>
		public virtual void  PauseMe ()
		{
			Debug.Log (GameCore.gameState);
			Time.timeScale = 0;
		}
	}
