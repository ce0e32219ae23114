/*
 * Holds level-progress counters; SharedInstance finds the first LevelController in the scene on
 * demand and caches it.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	public int imageIndex, LevelsPurchased, totalUnlocked;
	
	private static LevelController _instance = null;
	public static LevelController SharedInstance 
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelController)) as LevelController;
			}
			
			return _instance;
		}
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
