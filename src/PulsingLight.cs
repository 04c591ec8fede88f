/*
 * Fades the material's _TintColor alpha up to about 0.5 and back to 0, by 0.015 per physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class PulsingLight : MonoBehaviour
{
	public Material targetMaterial;
	private Color dColor;
	private int goUp = 1;
	
	void  Start (){
		dColor = targetMaterial.GetColor("_TintColor");
		dColor.a = 0;
		targetMaterial.SetColor("_TintColor", dColor);
	}
	
	void  FixedUpdate (){
	if(dColor.a < 0.5f && goUp == 1){
			dColor.a = dColor.a + 0.015f;
		}else if(dColor.a >= 0.5f && goUp == 1){
			// Each direction change uses up a step, so alpha holds for one step at each end.
			goUp = 0;
		}else if(dColor.a > 0.0f && goUp == 0){
			dColor.a = dColor.a - 0.015f;
		}else if(dColor.a <= 0 && goUp == 0){
			goUp = 1;
		};
		targetMaterial.SetColor("_TintColor", dColor);
	}
}
