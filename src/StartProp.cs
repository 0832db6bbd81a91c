/*
 * Drives one pre-race prop button. Show picks the icon by prop type; past level 1 with none owned,
 * it dims the icon and hides the glow. Onclick gives one free on level 1 if none are owned, then
 * uses the prop, reports the choice and takes one from stock.
 */
using UnityEngine;

public class StartProp : MonoBehaviour 
{
	public UISprite startPropIcon;
	public PropType props;
	public UISprite bgLight;
	
	/// <summary>
	/// Indexed by the PropType value, so the order must follow that enum. Index 0 has no icon.
	/// </summary>
	private string[] propIconName = 
	{
		string.Empty,
		"speedUp",
		"vSpeedUp",
		"ufo",
		"light",
		"seekMissile",
		"sheild",
		"missile",
		"charm",
		"invisible",
		"boom",
		"ink",
	};
	
	public void Show()
	{
		if(startPropIcon==null)
			startPropIcon = GetComponent<UISprite>();
		
		startPropIcon.spriteName=propIconName[(int)props];
		if(GlobalData.SelectedLevel>1&&PlayerData.GetStartProp(props)<1)
		{
			bgLight.enabled=false;
			startPropIcon.color = new Color(0.7f,0.7f,0.7f,1f);
		}
		else
		{
			bgLight.enabled=true;
			startPropIcon.color = Color.white;
		}
	}
	
	public void Onclick()
	{
		if(GlobalData.SelectedLevel==1&&PlayerData.GetStartProp(props)<1)
		{
			PlayerData.AddStartProp(props, 1);
		}
		
		if(PlayerData.GetStartProp(props)<1)
		{
			Debug.LogError("StartProp跳转商店点击");
			return;
		}
		
		
		CarsManager.Instance.UseStartProp(props);
		GameManager.Instance.OnStartPropSelect();
		PlayerData.DecStartProp(props);
	}
}
