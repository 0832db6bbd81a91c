/*
 * One prize slot on the wheel. It holds the reward type, count and draw weight, and draws them as
 * an x-prefixed count plus an icon chosen by type. ShowReward shows the Car05 prize as 500 gems
 * once that car is owned.
 */
using UnityEngine;

public class TurnTableItem : MonoBehaviour
{
	public UILabel label;
	public UISprite icon;
	public GameItem gameitem;
	/// <summary>
	/// Draw weight read by TurnTableWin.GetObj. A slot wins in proportion to it.
	/// </summary>
	public float p = 0;
	public int num = 1;
	
	/// <summary>
	/// Also called directly by TurnTableWin, so the null checks keep the first lookup and later
	/// calls only redraw.
	/// </summary>
	public void Start()
	{
		if(label==null)
			label=transform.GetComponentInChildren<UILabel>();
		if(icon==null)
			icon = transform.FindChild("Sprite").GetComponent<UISprite>();
		ShowReward();
	}
	
	public void ShowReward()
	{
		if(gameitem==GameItem.Car05 && PlayerData.HasBuyCar(CarName.Car05))
		{
			gameitem = GameItem.Gems;
			num = 500;
		}
		
		label.text = "x"+num;
		ShowIcon();
	}
	
	public void ShowIcon()
	{
		switch(gameitem)
		{
		case GameItem.Gems:
		{
			icon.spriteName="DiamondReward";
			break;
		}
		case GameItem.Coin:
		{
			icon.spriteName="CoinReward";
			break;
		}
		case GameItem.Car05:
		{
			icon.spriteName="BigCar";
			break;
		}
		case GameItem.Drop5:
		{
			icon.spriteName="car05";
			break;
		}
		case GameItem.Drop2:
		{
			icon.spriteName="car02";
			break;
		}
		case GameItem.Drop3:
		{
			icon.spriteName="car03";
			break;
		}
		case GameItem.Drop4:
		{
			icon.spriteName="car04";
			break;
		}
		case GameItem.Drop6:
		{
			icon.spriteName="car06";
			break;
		}
		case GameItem.Drop7:
		{
			icon.spriteName="screw";
			break;
		}
		case GameItem.Drop8:
		{
			icon.spriteName="flower";
			break;
		}
		case GameItem.Drop9:
		{
			icon.spriteName="crown";
			break;
		}
		case GameItem.Drop10:
		{
			icon.spriteName="cowboy";
			break;
		}
		case GameItem.Drop11:
		{
			icon.spriteName="guitar";
			break;
		}
		case GameItem.Drop12:
		{
			icon.spriteName="truncheon";
			break;
		}
		}
	}
}
