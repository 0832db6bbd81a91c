/*
 * Shows the wheel price from PlayerData: a free label at zero or below, otherwise a gem count.
 * ChangePrice goes from free to 5, then up by 2 per spin, and saves at most 15.
 */
using UnityEngine;

public class TurntableBuyBt : MonoBehaviour 
{
	public UILabel free;
	public UISprite gem;
	public UILabel gemNum;
	public int gemNeed;
	
	void OnEnable()
	{
		Show();
	}
	public void Show()
	{
		gemNeed = PlayerData.TurnTablePrice;
		if(gemNeed<=0)
		{
			free.enabled = true;
			gem.enabled = gemNum.enabled=false;
		}
		else
		{
			free.enabled=false;
			gem.enabled =gemNum.enabled= true;
			gemNum.text="x"+gemNeed;
		}
	}
	
	public void ChangePrice()
	{
		if(gemNeed<=0)
			gemNeed=5;
		else
			gemNeed+=2;
		PlayerData.TurnTablePrice=Mathf.Clamp(gemNeed,0,15);
	}
}
