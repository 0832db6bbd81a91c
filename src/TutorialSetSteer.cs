/*
 * Saves Touch or Acceleration steering, removes this prompt and resumes the parent dialog. It
 * reports the choice only before the tutorial is finished.
 */
using UnityEngine;

public class TutorialSetSteer : MonoBehaviour 
{
	public void SetTouch()
	{
		PlayerData.SetControlType(ControlType.Touch);
		Back();
		if(!PlayerTutorialData.HasFinishedTutorial())
			FlurryManager.TutorialPass(1008);
	}
	
	public void SetAcceleration()
	{
		PlayerData.SetControlType(ControlType.Acceleration);
		Back();
		if(!PlayerTutorialData.HasFinishedTutorial())
			FlurryManager.TutorialPass(1007);
	}
	
	void Back()
	{
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so this parent lookup still works.
		DialogWin dw = transform.GetComponentInParent<DialogWin>();
		dw.Continue();
	}
}
