/*
 * Runs a prize wheel. While enabled, Update hops a selector one slot each interval. Buy pays the
 * gem price and starts GetObj, which draws the winner by weight and shapes the spin by changing
 * interval. Update clears findStop at stopIdx; once showIt is set, it pays out through GetIt on
 * rightIdx.
 */
using UnityEngine;
using System.Collections;

public class TurnTableWin : WindowBase 
{
	public TurnTableItem[] turnTableItem;
	Transform[] itemTransforms;
	int idx;
	public ShowLights lights;
	public Transform select;
	float nextTime;
	public UIButton buyBt;
	public TurntableBuyBt turntableBuyBt;
	float interval=0.5f;
	float v;
	int rightIdx;
	int stopIdx;
	bool showIt;
	bool getOne;
	bool findStop;
	
	/// <summary>
	/// gameItems, nums and p are parallel per-slot tables. Show indexes turnTableItem with them, so
	/// it needs at least as many slots as entries.
	/// </summary>
	GameItem[] gameItems = new GameItem[]
	{
		GameItem.Drop2,
		GameItem.Drop3,
		GameItem.Drop4,
		GameItem.Drop5,
		GameItem.Drop6,
		GameItem.Coin,
		GameItem.Drop7,
		GameItem.Drop8,
		GameItem.Drop9,
		GameItem.Drop10,
		GameItem.Drop11,
		GameItem.Drop12,
		GameItem.Coin,
		GameItem.Car05
	};
	
	int[] nums = new int[]
	{
		3,
		3,
		3,
		3,
		3,
		200,
		3,
		3,
		3,
		3,
		3,
		3,
		5000,
		1
	};
	
	/// <summary>
	/// The weights add up to 100, so each is a percent chance. Car05 wins 0.1% of draws and the
	/// 5000-coin slot wins 10%.
	/// </summary>
	float[] p = new float[]
	{
		8.4f,//item2
		8.5f,
		8.0f,
		7.0f,
		5.5f,
		9.0f,
		9.0f,
		8.5f,
		8.0f,
		7.0f,
		5.5f,
		5.5f,
		10.0f,
		0.1f
	};
	
	public void Awake()
	{
		itemTransforms = new Transform[turnTableItem.Length];
		for(int i=0; i<turnTableItem.Length; i++)
		{
			itemTransforms[i] = turnTableItem[i].transform;
		}
	}
	
	public override void Hide ()
	{
		gameObject.SetActiveRecursively(false);
	}
	public override void Show ()
	{
		gameObject.SetActiveRecursively(true);
		InitData();
		TweenScale scale = GetComponentInChildren<TweenScale>();
		if(scale)
		{
			scale.ResetToBeginning();
			scale.PlayForward();
		}
		
		for(int i=0; i<gameItems.Length; i++)
		{
			turnTableItem[i].gameitem=gameItems[i];
			turnTableItem[i].p=p[i];
			// With MyDebug.Test set, every 3-count prize is shown and paid as 10.
			if(MyDebug.Test && nums[i]==3)
			{
				turnTableItem[i].num=10;
			}
			else
			{
				turnTableItem[i].num=nums[i];
			}
			// Redraws the slot, so an owned car turns back into 500 gems on every show.
			turnTableItem[i].Start();
		}
	}
	
	public void InitData()
	{
		enabled=true;
		showIt=false;
		getOne=false;
		interval=0.5f;
		// idx is kept between spins, so the selector resumes where the last spin stopped.
		select.position=itemTransforms[idx].position;
		lights.SetLightSpeed(ShowLights.ShineSpeed.Slow);
		buyBt.isEnabled=true;
		turntableBuyBt.Show();
	}
	
	public void Move()
	{
		enabled=true;
	}
	
	public override void OnEscape ()
	{
		if(buyBt.isEnabled)
			Close();
	}
	
	public void Close()
	{
		if(gameObject.layer==LayerMask.NameToLayer(LayerName.Popup2Layer))
			UIManager.Instance.ClosePopup2();
		else
			UIManager.Instance.ClosePopup1();
	}
	
	public void Buy()
	{
		if(PlayerData.Gem>=turntableBuyBt.gemNeed)
		{
			// The button stays off until GetIt turns it back on. This blocks a second purchase and
			// keeps OnEscape from closing the wheel mid-spin.
			PlayerData.Gem-=turntableBuyBt.gemNeed;
			enabled=true;
			getOne=true;
			showIt=false;
			StartCoroutine("GetObj");
			buyBt.isEnabled=false;
			FlurryManager.Lottery(turntableBuyBt.gemNeed);
		}
		else
		{
			PopupWin.contentType=PopWinContent.LackGem;
			UIManager.Instance.ShowPopup2(WindowName.PopupWin);
		}
	}
	
	public IEnumerator GetObj()
	{
		lights.SetLightSpeed(ShowLights.ShineSpeed.Fast);
		
		// Subtracts weights slot by slot until v drops below zero. For example, v = 20 gives 11.6,
		// then 3.1, then -4.9, so slot 2 wins.
		v = Random.Range(0f, 99.999f);
		for(int i=0; i<turnTableItem.Length; i++)
		{
			v-=turnTableItem[i].p;
			if(v<0)
			{
				rightIdx = i;
				break;
			}
		}
		// The slow-down starts on the slot opposite the winner. For example, rightIdx 2 of 14
		// gives stopIdx 9, leaving seven hops to land.
		stopIdx = (rightIdx+turnTableItem.Length/2)%turnTableItem.Length;
		interval = 0.2f;

		// Speeds up to 0.15, 0.1 and 0.05 seconds per hop, half a second apart, then holds top
		// speed for two seconds.
		for(int i=0; i<3; i++)
		{
			interval = interval - 0.05f;
			yield return new WaitForSeconds(0.5f);
		}
		
		yield return new WaitForSeconds(2f);
		
		interval=0.1f;
		findStop = true;
		while(findStop)
		{
			yield return new WaitForEndOfFrame();	
		}
		lights.SetLightSpeed(ShowLights.ShineSpeed.Slow);
		showIt=true;
		// Lengthens each hop from 0.2 to 0.8 seconds over seven steps, while Update watches for
		// rightIdx.
		for(int i=0; i<7; i++)
		{
			interval=interval+0.1f;
			yield return new WaitForSeconds(interval);
		}
	}
	
	public void SetLightSpeed(float f)
	{
		interval=f;
	}
	
	void Update () 
	{
		if(findStop && idx == stopIdx)
			findStop=false;
		
		if(getOne && showIt && idx == rightIdx)
		{
			GetIt();
			// Disabling stops Update, so the selector stays on the prize until InitData enables it
			// again.
			enabled = false;
			lights.SetLightSpeed(ShowLights.ShineSpeed.Stop);
		}
		else if(Time.time>nextTime)
		{
			nextTime = Time.time+interval;
			if(!buyBt.isEnabled)
				AudioManager.Instance.GetCoin();
			idx = (idx+1)%itemTransforms.Length;
			select.transform.position=itemTransforms[idx].position;
		}
	}
	
	void GetIt()
	{
		GetObjectWin.getSpriteName = new string[1];
		GetObjectWin.getSpriteNum = new int[1];
		GetObjectWin.getSpriteName[0]=turnTableItem[rightIdx].icon.spriteName;
		GetObjectWin.getSpriteNum[0]=turnTableItem[rightIdx].num;
		switch(turnTableItem[rightIdx].gameitem)
		{
		case GameItem.Coin:
		{
			PlayerData.Coin+=turnTableItem[rightIdx].num;
			break;
		}
		case GameItem.Gems:
		{
			PlayerData.Gem+=turnTableItem[rightIdx].num;
			break;
		}
		case GameItem.Car05:
		{
			PlayerData.BuyCar(CarName.Car05);
			turnTableItem[rightIdx].ShowReward();
			FlurryManager.LotteryCar05();
			break;
		}
		case GameItem.Drop2:
		{
			PlayerData.AddDrop(2, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop3:
		{
			PlayerData.AddDrop(3, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop4:
		{
			PlayerData.AddDrop(4, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop5:
		{
			PlayerData.AddDrop(5, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop6:
		{
			PlayerData.AddDrop(6, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop11:
		{
			PlayerData.AddDrop(11, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop12:
		{
			PlayerData.AddDrop(12, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop9:
		{
			PlayerData.AddDrop(9, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop7:
		{
			PlayerData.AddDrop(7, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop8:
		{
			PlayerData.AddDrop(8, turnTableItem[rightIdx].num);
			break;
		}
		case GameItem.Drop10:
		{
			PlayerData.AddDrop(10, turnTableItem[rightIdx].num);
			break;
		}
		}
		
		buyBt.isEnabled=true;
		turntableBuyBt.ChangePrice();
		// The popup opens at 0.5 s and InitData runs just after, restarting the idle spin and
		// reading the new price.
		Invoke("ShowObject", 0.5f);
		Invoke("InitData", 0.55f);
	}
	
	void ShowObject()
	{
		UIManager.Instance.ShowPopup2(WindowName.GetObjectWin);
		YAdsController.ShowInsert(4,"转盘奖励插屏4");
	}
}
