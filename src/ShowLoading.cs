/*
 * Loops a panel's horizontal clip offset from left to right at a steady speed, then snaps it back
 * once it passes right.
 */
using UnityEngine;

public class ShowLoading : MonoBehaviour 
{
	public float time=3f;
	float left = -425;
	float right = -230;
	private float speed;
	

	private UIPanel panel;
	private Vector2 offset = new Vector2(0,0);
	// Use this for initialization
	void Awake () 
	{
		panel = GetComponent<UIPanel>();
		offset.y = panel.clipOffset.y;
		offset.x=left;
		panel.clipOffset=offset;
		// This is units per second, so one sweep takes time seconds. With the defaults, 195 / 3 =
		// 65.
		speed = (right-left)/time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float tx = panel.clipOffset.x;
		
		if(tx>right)
			offset.x=left;
		else
			offset.x = tx+speed*Time.deltaTime;
		
		
		panel.clipOffset = offset;
	}
}
