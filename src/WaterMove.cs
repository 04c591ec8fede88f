/*
 * Scrolls the main texture offset with time; at an x speed of 0.05 the offset wraps every 20
 * seconds through % 1.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterMove : MonoBehaviour
{
	public Vector2 scrollSpeed = new Vector2(0.05f, 0);
	private Renderer RENDERER;
	
	void  Start (){
		RENDERER = renderer;
	}
	
	void  FixedUpdate (){
		var offset = Time.time * scrollSpeed.x;
       	var offset2 = Time.time * scrollSpeed.y;
       	RENDERER.material.mainTextureOffset = new Vector2 (offset % 1,offset2 % 1);
	}
}
