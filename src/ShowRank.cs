using UnityEngine;

public class ShowRank : MonoBehaviour 
{
	UILabel lable;
	// Use this for initialization
	void Start () {
		lable = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Nothing is written before the race starts, so the label keeps its previous text until
		// then.
		if(!GameManager.Instance.startRacing)
			return;
		
		lable.text="rank: "+CarsManager.Instance.GetPlayerRank();
		

	}
}
