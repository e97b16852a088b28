using UnityEngine;

/// <summary>
/// The one object of a scene that switches scenes.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
	public static LoadingPanel instance;
	
	void Start ()
	{
		instance = this;
	}
	
	public void loadLevel (string levelName)
	{
		Application.LoadLevel(levelName);
	}
}
