/*
 * Keeps the 3D models behind the menus in step with the open window. On each window change, the
 * single UI3dScene unloads the model set of the window being left and loads the set for the window
 * being opened. MainUI3d holds the player's car and character, and SpecCar holds one car that can
 * be cycled and recoloured. Sets are created lazily and rebuild a model only when the wanted one
 * differs.
 */
using UnityEngine;

public class UI3dScene : MonoBehaviour 
{
	public enum CarPositon
	{
		MainUI,
		SpecUI,
	}
	public static UI3dScene Instance
	{
		private set;
		get;
	}

	
	private MainUI3d mainUI;
	private SpecCar specCar;
	private SpecCharacter specChar;
	
	void Awake()
	{
		// A second instance destroys itself and loads nothing.
		if(Instance==null)
			Instance=this;
		else
		{
			Debug.LogError("Too many UI3dScene!");
			Destroy(gameObject);
			return;
		}
		// Loads the main-menu models on wake, before any window change is reported.
		if(mainUI==null)
			mainUI=new MainUI3d();
		mainUI.Load();
	}
	
	void Start()
	{
		AudioManager.Instance.LevelLoaded();
	}
	
	public void OnUIWinChange(WindowName pre, WindowName next)
	{
		// Windows outside these cases are ignored, so moving to one leaves no model set loaded.
		switch(pre)
		{
		case WindowName.MainWin:
		{
			if(mainUI!=null)
				mainUI.UnLoad();
			break;
		}
		case WindowName.CarData:
		{
			if(specCar!=null)
				specCar.UnLoad();
			break;
		}
		case WindowName.SelectCharacterWin:
		{
			if(specChar!=null)
				specChar.UnLoad();
			break;
		}
		}
		
		switch(next)
		{
		case WindowName.MainWin:
		{
			if(mainUI==null)
				mainUI=new MainUI3d();
			mainUI.Load();
			break;
		}
		case WindowName.CarData:
		{
			if(specCar==null)
				specCar=new SpecCar();
			// Opens on PlayerData.Car each time the window is entered.
			specCar.Load(PlayerData.Car);
			break;
		}
		case WindowName.SelectCharacterWin:
		{
			if(specChar==null)
				specChar=new SpecCharacter();
			specChar.Load(PlayerData.character);
			break;
		}
		}
	}
	
	public CarName ShowRightCar()
	{
		// Valid only after OnUIWinChange has entered CarData and created specCar.
		MyDebug.Assert(specCar!=null);
		return specCar.ShowRightCar();
	}
	
	public CarName ShowLeftCar()
	{
		MyDebug.Assert(specCar!=null);
		return specCar.ShowLeftCar();
	}
	
	public void ChangeCarColor()
	{
		MyDebug.Assert(specCar!=null);
		specCar.ChangeCarColor();
	}
	
	public CharacterName ShowRightChar()
	{
		MyDebug.Assert(specChar!=null);
		return specChar.ShowRightChar();
	}
	
	public CharacterName ShowLeftChar()
	{
		MyDebug.Assert(specChar!=null);
		return specChar.ShowLeftChar();
	}
	
	/// <summary>
	/// Fills the caller's references with a fresh car in UI mode and its height above ground.
	/// Without a CarSetUp, the height keeps its passed-in value.
	/// </summary>
	public static void LoadPlayerCar(CarName carName, ref GameObject car, ref Transform carTrans, ref float distOverGround)
	{
		car = CarsManager.LoadCar(carName);
		carTrans = car.transform;
		CarSetUp cSetUp = car.GetComponent<CarSetUp>();
		if(cSetUp!=null)
		{
			cSetUp.SetUIMode();
			distOverGround = cSetUp.distOverGround;
		}
		else
		{
			Debug.LogError("UI3dScene LoadPlayerCar Error!");
		}
	}
	
	public static void LoadPlayerCharacter(CharacterName cn, ref GameObject go, ref Transform charTrans)
	{
		string assetName = GameData.GetCharUIResourceName(cn);
		Object asset = Resources.Load(assetName);
		if(asset==null)
			Debug.LogError(cn + " charAsset resource not found!");
		go = Instantiate(asset) as GameObject;
		charTrans = go.transform;
	}
	
	static GameObject saleObj;
	public static void LoadSaleShow()
	{
		Object asset = Resources.Load("Characters/SaleShow");
		saleObj = Instantiate(asset) as GameObject;
	}
	
	/// <summary>
	/// Destroys the last object LoadSaleShow made.
	/// </summary>
	public static void HideSaleShow()
	{
		if(saleObj)
			Destroy(saleObj);
	}
}

/// <summary>
/// Main-menu set: the player's car and character at fixed spots.
/// </summary>
class MainUI3d
{
	CarName carName;
	GameObject car;
	Transform carTrans;
	CharacterName charName;
	GameObject character;
	Transform charTrans;
	float distOverGround;
	
	Vector3 carPosition = new Vector3(56.709f,10.462f,102.99f);
	Vector3 carRotation = new Vector3(0,326.692f,0);
	Vector3 characterPositon = new Vector3(58.389f,10.551f,103.498f);
	Vector3 characterRotation = new Vector3(0,336f,0);
	
	public void Load()
	{
		// Rebuilds when no car exists, as after UnLoad, or when PlayerData.Car changed. Otherwise,
		// the current model stays.
		if(car==null || carName!=PlayerData.Car)
		{
			if(car)
				GameObject.Destroy(car);
			carName=PlayerData.Car;
			UI3dScene.LoadPlayerCar(carName, ref car, ref carTrans, ref distOverGround);
			SetCarPositon();
		}
		MyDebug.Assert(car&&carTrans);
		
		if(character==null || charName!=PlayerData.character)
		{
			if(character)
				GameObject.Destroy(character);
			charName=PlayerData.character;
			UI3dScene.LoadPlayerCharacter(charName,ref character, ref charTrans);
			SetCharacterPosition();
		}
		MyDebug.Assert(character && charTrans);

	}
	private void SetCarPositon()
	{
		Vector3 p = carPosition;
		// Raises the base height by the car's own distOverGround. For example, 10.462 + 0.3 =
		// 10.762.
		p.y+=distOverGround;
		carTrans.localPosition = p;
		carTrans.localEulerAngles = carRotation;
	}
	
	private void SetCharacterPosition()
	{
		charTrans.localPosition = characterPositon;
		charTrans.localEulerAngles = characterRotation;
	}
	
	public void UnLoad()
	{
		if(car)
			GameObject.Destroy(car);
		car=null;
		
		if(character)
			GameObject.Destroy(character);
		character=null;
		
		// On low quality, frees unused assets and forces a collection.
		if(QualityManager.CurrentQuality==Quality.Low)
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
}

/// <summary>
/// Car-window set: one car that can be stepped through the car list and recoloured.
/// </summary>
class SpecCar
{
	CarName carName;
	GameObject car;
	Transform carTrans;
	float distOverGround;
	Vector3 carPosition = new Vector3(126.793f,10.9f,30.627f);
	Vector3 carRotation = new Vector3(0,188.774f,0);
	CarSetUp carSetUp;
	int colorIndex;
	
	public void Load(CarName cn)
	{
		if(car==null || carName!=cn)
		{
			if(car)
			{
				GameObject.Destroy(car);
				// Low quality frees memory here on each car swap, not in UnLoad.
				if(QualityManager.CurrentQuality==Quality.Low)
				{
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
			carName=cn;
			UI3dScene.LoadPlayerCar(carName, ref car, ref carTrans, ref distOverGround);
			SetCarPositon();
			// Cleared so that ChangeCarColor looks up the new car's CarSetUp.
			carSetUp=null;
		}
		MyDebug.Assert(car&&carTrans);
	}
	
	private void SetCarPositon()
	{
		Vector3 p = carPosition; 	p.y+=distOverGround;
		carTrans.localPosition = p;
		carTrans.localEulerAngles = carRotation;
	}
	
	public CarName ShowRightCar()
	{
		// Cycles through the cars; right of the last wraps to the first, left of the first wraps to
		// the last via the +Count.
		CarName tcn = (CarName)((((int)carName)+1)%(int)CarName.Count);
		Load(tcn);
		return tcn;
	}
	
	public CarName ShowLeftCar()
	{
		// With a Count of 5, car 0 goes to (0 + 5 - 1) % 5 = 4.
		CarName tcn = (CarName)((((int)carName)+(int)CarName.Count-1)%(int)CarName.Count);
		Load(tcn);
		return tcn;
	}
	
	public void UnLoad()
	{
		if(car)
			GameObject.Destroy(car);
		car=null;
	}
	
	public void ChangeCarColor()
	{
		if(carSetUp==null)
			carSetUp = car.GetComponent<CarSetUp>();
		carSetUp.ChangeCarColor();
	}
}
