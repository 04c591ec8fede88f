/*
 * Drives the camera each physics step and keeps the side walls and a destroyer object moving with
 * it. It also starts or stops its own audio to match GameCore.musicOn. While GameCore.gameState is
 * 3, the destroyer climbs by GameCore.holeSpeed per step, and the camera smooth-damps toward
 * either the player ship or GameCore.orbitCenter, depending on GameCore.inOrbit. In any other
 * state, the destroyer creeps up slowly and the camera snaps to a fixed place above it.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {

    public Transform playerShip;
	public Transform  leftSpaceWall  ;
	public Transform  rightSpaceWall  ;
    public Transform destroyerTrans;
	public float smoothTime = 0.3f;
	private Transform thisTransform;
	/// <summary>
	/// Holds the SmoothDamp speed for each axis across calls; it is kept when the follow target
	/// changes, so the camera eases between targets.
	/// </summary>
	private Vector2 velocity;

	// Use this for initialization
	public virtual void  Start (){
		thisTransform = transform;
	}
	
	public virtual void FixedUpdate () {

		if(!audio.isPlaying && GameCore.musicOn != 0)
			audio.Play();
		else if(audio.isPlaying && GameCore.musicOn == 0)
			audio.Stop();

        if (GameCore.gameState == 3)
        {
			
			// The look target is half the camera's x and one unit lower, so a camera at x 4 looks
			// toward x 2.
			Vector3 lookingOff = new Vector3(transform.position.x/2, transform.position.y-1,0);
			transform.LookAt(lookingOff);

			Vector3 destroyerPos = destroyerTrans.position;
			destroyerPos.y = destroyerTrans.position.y + GameCore.holeSpeed;
			destroyerTrans.position = destroyerPos;

            // Any inOrbit value other than 0 or 1 leaves the camera and walls unmoved, while the
            // destroyer keeps rising.
            if (GameCore.inOrbit == 0)
            {
                float  newY = Mathf.SmoothDamp (thisTransform.position.y, playerShip.position.y + 5, ref velocity.y, smoothTime);
                Vector3 camPos = thisTransform.position;
                camPos.y = newY;
                thisTransform.position = camPos;
                // x is damped after y has been written; for a ship at x 2, the camera heads toward
                // x 2.5, slightly past the ship.
                float newX = Mathf.SmoothDamp(thisTransform.position.x, playerShip.position.x * 1.25f, ref velocity.x, smoothTime);
                camPos = thisTransform.position;
                camPos.x = newX;
                thisTransform.position = camPos;

                // Only the walls' y is changed, so their horizontal placement from the scene stays
                // fixed while they follow the camera vertically.
                Vector3 leftPos = leftSpaceWall.position;
                leftPos.y = thisTransform.position.y;
                leftSpaceWall.position = leftPos;
                Vector3 rightPos = rightSpaceWall.position;
                rightPos.y = thisTransform.position.y;
                rightSpaceWall.position = rightPos;
            }
            else if (GameCore.inOrbit == 1)
            {
                float newY = Mathf.SmoothDamp(thisTransform.position.y, GameCore.orbitCenter.transform.position.y + 5, ref velocity.y, smoothTime);
                Vector3 camPos = thisTransform.position;
                camPos.y = newY;
                thisTransform.position = camPos;
                float newX = Mathf.SmoothDamp(thisTransform.position.x, GameCore.orbitCenter.transform.position.x * 1.1f, ref velocity.x, smoothTime);
                camPos = thisTransform.position;
                camPos.x = newX;
                thisTransform.position = camPos;

                Vector3 leftPos = leftSpaceWall.position;
                leftPos.y = thisTransform.position.y;
                leftSpaceWall.position = leftPos;
                Vector3 rightPos = rightSpaceWall.position;
                rightPos.y = thisTransform.position.y;
                rightSpaceWall.position = rightPos;
            } 
        }
        else
        {
            Vector3 destroyerPos = destroyerTrans.position;
            // Outside state 3, the destroyer rises a fixed 0.05 per step and ignores holeSpeed.
            destroyerPos.y = destroyerTrans.position.y + 0.05f;
            destroyerTrans.position = destroyerPos;
			Vector3 camPos = transform.position;
			camPos.x = 0;
			transform.position = camPos;
			camPos = transform.position;
			// No damping here: the camera jumps straight to 70 units above the destroyer at x 0.
			camPos.y = destroyerTrans.position.y + 70;
			transform.position = camPos;
        }

     
	}
}
