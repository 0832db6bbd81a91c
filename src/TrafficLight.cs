/*
 * Shows a countdown light whose lamps change in stages set by SetLights. Show turns on the base
 * with every lamp off.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour 
{
	public UITexture lightBase;
	public UISprite[] lights;
	int countDown;
	
	public void Show()
	{
		lightBase.enabled=true;
		SetLights(0);
	}

	public void SetLights(int countDown)
	{
		// Each case touches only some lamps, so each stage builds on the last and stages must run
		// 0 to 3 in order.
		switch(countDown)
		{
		case 0:
		{
			for(int i=0; i<lights.Length; i++)
			{
				lights[i].enabled=false;
			}
			break;
		}
		case 1:
		{
			for(int i=3; i<lights.Length; i++)
			{
				lights[i].enabled=true;
			}
			break;
		}
		case 2:
		{
			lights[3].enabled = lights[5].enabled=false;
			break;
		}
		case 3:
		{
			lights[4].enabled=false;
			for(int i=0; i<3; i++)
			{
				lights[i].enabled=true;
			}
			break;
		}
		}

	}
}
