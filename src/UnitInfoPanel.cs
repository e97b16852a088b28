using UnityEngine;

/// <summary>
/// Four stat icons with their texts and a name; CannonInfo.writeCannonInfo fills them.
/// </summary>
public class UnitInfoPanel : MonoBehaviour
{
	public exSprite sp1;
	public exSprite sp2;
	public exSprite sp3;
	public exSprite sp4;
	
	public exSpriteFont txt1;
	public exSpriteFont txt2;
	public exSpriteFont txt3;
	public exSpriteFont txt4;
	public exSpriteFont txtName;
}
