/*
 * Keeps one player character model in the character window's 3D scene at a fixed position and
 * rotation. Load rebuilds the model only when none is loaded or a different character is asked
 * for. ShowRightChar and ShowLeftChar step through CharacterName with wraparound. UnLoad clears
 * the model, so the next Load rebuilds it.
 */
using UnityEngine;

/// <summary>
/// The character shown on the character window, as SpecCar shows the car.
/// </summary>
class SpecCharacter
{
	CharacterName charName;
	GameObject character;
	Transform charTrans;
	Vector3 charPosition = new Vector3(127.5f,10.9f,31.2f);
	Vector3 charRotation = new Vector3(0,188.774f,0);
	
	public void Load(CharacterName cn)
	{
		if(character==null || charName!=cn)
		{
			if(character)
				GameObject.Destroy(character);
			charName=cn;
			UI3dScene.LoadPlayerCharacter(charName, ref character, ref charTrans);
			charTrans.localPosition = charPosition;
			charTrans.localEulerAngles = charRotation;
		}
		MyDebug.Assert(character&&charTrans);
	}
	
	public CharacterName ShowRightChar()
	{
		CharacterName tcn = (CharacterName)((((int)charName)+1)%(int)CharacterName.Count);
		Load(tcn);
		return tcn;
	}
	
	public CharacterName ShowLeftChar()
	{
		// Count is added before subtracting so the value stays non-negative: if Count were 4,
		// index 0 would go to 3.
		CharacterName tcn = (CharacterName)((((int)charName)+(int)CharacterName.Count-1)%(int)CharacterName.Count);
		Load(tcn);
		return tcn;
	}
	
	public void UnLoad()
	{
		if(character)
			GameObject.Destroy(character);
		character=null;
	}
}
