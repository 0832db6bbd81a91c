/*
 * Blinks the child sprites named Red and Yellow by swapping their sprite names on a timer, so the
 * two colours trade places. SetLightSpeed sets the blink interval and turns the component on, or
 * turns it off for Stop.
 */
using UnityEngine;

public class ShowLights : MonoBehaviour 
{
	public enum ShineSpeed
	{
		Slow,
		Fast,
		Stop,
	}
	
	float nextTime;
	float interval = 1f;
	UISprite[] lights;
	bool flag=true;
	
	// Use this for initialization
	void Start () {
		lights = GetComponentsInChildren<UISprite>();
	}
	
	public void SetLightSpeed(ShineSpeed sp)
	{
		if(sp==ShineSpeed.Fast)
		{
			interval = 0.12f;
			if(!enabled)
				enabled=true;
		}
		else if(sp==ShineSpeed.Slow)
		{
			interval=0.3f;
			if(!enabled)
				enabled=true;
		}
		else
		{
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time>nextTime)
		{
			// Flips once per tick. When true, each light shows its own colour. When false, it
			// shows the other colour.
			flag = !flag;
			nextTime=Time.time+interval;
		}			
		else
			return;
		
		for(int i=0; i<lights.Length; i++)
		{
			if(lights[i].gameObject.name=="Red")
			{
				if(flag)
					lights[i].spriteName="RedLight";
				else
					lights[i].spriteName="YellowLight2";
			}
			
			if(lights[i].gameObject.name=="Yellow")
			{
				if(flag)
					lights[i].spriteName="YellowLight";
				else
					lights[i].spriteName ="RedLight2";
			}
		}
	}
}
