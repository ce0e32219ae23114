/*
 * Holds the billing key and ordered SKU list, and turns a consumed purchase into a reward saved in
 * PlayerPrefs. The position of the product id in allSkus selects the reward, so the array order
 * must match the branches in purchaseSucessEvent.
 */
using UnityEngine;

public class OBMENOInApps : MonoBehaviour
{
	private static OBMENOInApps _instance;
	/// <summary>
	/// Finds the first OBMENOInApps in the scene on first use and caches it; stays null when none
	/// exists.
	/// </summary>
	public static OBMENOInApps Instance {
		get { 
			if( _instance == null )
				_instance = FindObjectOfType( typeof( OBMENOInApps ) ) as OBMENOInApps;
			return _instance;
		}
	}
	/// <summary>
	/// Index 0 removes ads, 1 to 5 add coins, 6 unlocks cars; ids matching no earlier entry are
	/// compared up to index 8, so fewer than nine entries throws.
	/// </summary>
	public string[] allSkus;

	public string key;



	public void purchaseSucessEvent (GooglePurchase purchase)
	{
		Debug.Log ("Purchased successfully");
		

		if (purchase.productId == allSkus [0]) {
			PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");
		} else if (purchase.productId == allSkus [1]) {
			
				// Example: 10000 coins becomes 40000, then saved so the total survives restarts.
				GameManager.SharedInstance.TotalCoins = (GameManager.SharedInstance.TotalCoins + 30000);
				PlayerPrefs.SetInt("TotalCoins",GameManager.SharedInstance.TotalCoins);
			
		} else if (purchase.productId == allSkus [2]) {
			
				GameManager.SharedInstance.TotalCoins = (GameManager.SharedInstance.TotalCoins + 75000);
				PlayerPrefs.SetInt("TotalCoins",GameManager.SharedInstance.TotalCoins);
			
		} else if (purchase.productId == allSkus [3]) {
			
				GameManager.SharedInstance.TotalCoins = (GameManager.SharedInstance.TotalCoins + 125000);
				PlayerPrefs.SetInt("TotalCoins",GameManager.SharedInstance.TotalCoins);
			
		} else if (purchase.productId == allSkus [4]) {
			
				GameManager.SharedInstance.TotalCoins = (GameManager.SharedInstance.TotalCoins + 420000);
				PlayerPrefs.SetInt("TotalCoins",GameManager.SharedInstance.TotalCoins);
			
		} else if (purchase.productId == allSkus [5]) {
			
				GameManager.SharedInstance.TotalCoins = (GameManager.SharedInstance.TotalCoins + 750000);
				PlayerPrefs.SetInt("TotalCoins",GameManager.SharedInstance.TotalCoins);
			
		} else if (purchase.productId == allSkus [6]) {
			// One purchase unlocks four cars by setting each flag to 1.
			PlayerPrefs.SetInt ("Car2", 1);
			PlayerPrefs.SetInt ("Car3", 1);
			PlayerPrefs.SetInt ("Car4", 1);
			PlayerPrefs.SetInt ("Car5", 1);

		} else if (purchase.productId == allSkus [7]) {
		} else if (purchase.productId == allSkus [8]) {
		} 

			
		 
	} // purchaseSucessEvent
}
