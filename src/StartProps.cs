/*
 * Refreshes all start-prop buttons at once. Continue skips choosing by reporting a selection
 * anyway.
 */
using UnityEngine;

public class StartProps : MonoBehaviour 
{
	public StartProp[] props;
	
	public void Show()
	{
		foreach(StartProp p in props)
			p.Show();
	}
	
	public void Continue()
	{
		GameManager.Instance.OnStartPropSelect();
	}
}
