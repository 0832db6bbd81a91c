/*
 * Closes this prompt and shows the parent dialog again.
 */
using UnityEngine;

public class TutorialTouchSteer : MonoBehaviour
{
	public void Back()
	{
		MyDebug.Log("Back()!!");
		DialogWin dw = transform.GetComponentInParent<DialogWin>();
		dw.Show();
		Destroy(gameObject);
	}
}
