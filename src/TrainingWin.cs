/*
 * Training window that shows or hides the Head window along with itself, and goes back to the main
 * window on escape or Back.
 */
using UnityEngine;

public class TrainingWin : WindowBase 
{
	public override void Hide ()
	{
		UIManager.Instance.HideWindow(WindowName.Head);
		gameObject.SetActiveRecursively(false);
	}
	public override void Show ()
	{
		UIManager.Instance.ShowWindow(WindowName.Head);
		gameObject.SetActiveRecursively(true);
	}
	
	public override void OnEscape ()
	{
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
	
	public void Back()
	{
		UIManager.Instance.JumpToNextWin(WindowName.MainWin);
	}
}
