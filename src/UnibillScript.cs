/*
 * Handles in-app purchases through Unibiller and records what the player owns. Start checks that
 * the inventory resource exists, attaches the event handlers and initialises the biller. A
 * purchase starts in Buy, which either asks the store or, in test mode, calls OnBuy directly; a
 * completed store purchase reaches OnBuy through onPurchased. OnBuy stores each product id in
 * PlayerPrefs with the value 1 and grants its rewards, and the Buyed queries read those same
 * flags.
 */
using UnityEngine;

[AddComponentMenu("Unibill/UnibillScript")]
public class UnibillScript : MonoBehaviour {
	
	//You can test this script by attaching it to an object in a scene containing your Unibill prefab.

	private Unibill.Demo.ComboBox box;
	private GUIContent[]  comboBoxList;
	private GUIStyle listStyle;
	private int selectedItemIndex = 0;
	private PurchasableItem[] items;
	
	public Font font;

	/// <summary>
	/// When true, Buy applies a product at once through OnBuy instead of contacting the store.
	/// </summary>
	public static bool test = false;

	/// <summary>
	/// Product ids, also used as PlayerPrefs keys whose value 1 marks the product as owned.
	/// </summary>
	public static string sergeantMode = "com.zaltario.goatracing.sergeant";
	public static string detectiveMode = "com.zaltario.goatracing.detective";
	public static string captainMode = "com.zaltario.goatracing.captain";
	public static string sergeantCar = "com.zaltario.goatracing.sergeantcar";
	public static string detectiveCar = "com.zaltario.goatracing.detectivecar";
	public static string captainCar = "com.zaltario.goatracing.captaincar";
	public static string desert = "com.zaltario.goatracing.desert";
	public static string country = "com.zaltario.goatracing.country";
	public static string removeAds = "com.zaltario.goatracing.remove_ads";

	// Use this for initialization
	void Start () {
		// Without the inventory resource the component disables itself and returns before any
		// handler is attached or the biller initialised.
		if(Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.Initialise();	
		items = Unibiller.AllPurchasableItems;
	}
	
	void onBillerReady(UnibillState state)
	{
		Debug.Log("onBillerReady:" + state);
	}

	private void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}

	private void onPurchased (PurchaseEvent e) {
		Debug.Log("Purchase OK: "+e.PurchasedItem.Id);
		Debug.Log (string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		OnBuy(e.PurchasedItem.Id);
	}

	public static  void OnBuy(string id)
	{
		// GetInt gives 0 for a missing key, so the first call for an id goes on; any later call
		// returns here, so rewards are never granted twice.
		if(PlayerPrefs.GetInt(id) == 1)
			return;
		PlayerPrefs.SetInt(id, 1);

		// Each mode grants nitros, revives and cash, unlocks and selects car 1 to 3, and unlocks a
		// map; for example sergeantMode sets c_u1 to 1 and car to 1.
		if(id == sergeantMode)
		{
			BonusManager.addNitros(1);
			BonusManager.addRevives(1);
			BonusManager.addCash(500);
			PlayerPrefs.SetInt("c_u" + 1, 1);
			PlayerPrefs.SetInt("car", 1);
			unlockMap();
		}
		if(id == detectiveMode)
		{
			BonusManager.addNitros(2);
			BonusManager.addRevives(3);
			BonusManager.addCash(1000);
			PlayerPrefs.SetInt("c_u" + 2, 1);
			PlayerPrefs.SetInt("car", 2);
			unlockMap();
		}
		if(id == captainMode)
		{
			BonusManager.addNitros(4);
			BonusManager.addRevives(4);
			BonusManager.addCash(2000);
			PlayerPrefs.SetInt("c_u" + 3, 1);
			PlayerPrefs.SetInt("car", 3);
			unlockMap();
		}
		//с баннерами покончено
		if(id == removeAds)
		{
			PluginControler.instance.removeBanner();
		}
		//тачки
		if(id == sergeantCar)
		{
			PlayerPrefs.SetInt("c_u" + 1, 1);
			PlayerPrefs.SetInt("car", 1);
		}
		if(id == detectiveCar)
		{
			PlayerPrefs.SetInt("c_u" + 2, 1);
			PlayerPrefs.SetInt("car", 2);
		}
		if(id == captainCar)
		{
			PlayerPrefs.SetInt("c_u" + 3, 1);
			PlayerPrefs.SetInt("car", 3);
		}
	}

	/// <summary>
	/// Sets desert unless it is already owned, otherwise country; after two mode purchases both
	/// maps are owned, so a third adds none.
	/// </summary>
	public static void unlockMap()
	{
		if(desertBuyed())
			PlayerPrefs.SetInt(country, 1);
		else
			PlayerPrefs.SetInt(desert, 1);
	}

	/// <summary>
	/// Scans every item for a matching id; an unknown id does nothing, and each match starts its
	/// own purchase.
	/// </summary>
	public static void Buy(string p)
	{
		foreach(PurchasableItem item in Unibiller.AllPurchasableItems)
		{
			if(item.Id == p)
			{
				print("buy " + item.Id + " now");
				if(!test)
				{
					Unibiller.initiatePurchase(item);
				}
				else
				{
					//PSEUDO STORE
					OnBuy(p);
				}
			}
		}
	}

	public static bool sergeantModeBuyed()
	{
		return PlayerPrefs.GetInt(sergeantMode) == 1;
	}

	public static bool detectiveModeBuyed()
	{
		return PlayerPrefs.GetInt(detectiveMode) == 1;
	}
	
	public static bool captainModeBuyed()
	{
		return PlayerPrefs.GetInt(captainMode) == 1;
	}

	public static bool sergeantCarBuyed()
	{
		return PlayerPrefs.GetInt(sergeantCar)==1;
	}

	/// <summary>
	/// Mode 0 is free, 1 to 3 map to the sergeant, detective and captain products, and any other
	/// value counts as not bought.
	/// </summary>
	public static bool modeBuyed(int mode)
	{
		if(mode ==0)
			return true;
		if(mode == 1)
			return sergeantModeBuyed();
		if(mode == 2)
			return detectiveModeBuyed();
		if(mode == 3)
			return captainModeBuyed();
		return false;
	}

	/// <summary>
	/// Same mapping as modeBuyed but against the car products, so car 0 is always available.
	/// </summary>
	public static bool carBuyed(int car)
	{
		if(car == 0)
			return true;
		if(car == 1)
			return sergeantCarBuyed();
		if(car == 2)
			return detectiveCarBuyed();
		if(car == 3)
			return captainCarBuyed();
		return false;
	}

	public static bool detectiveCarBuyed()
	{
		return PlayerPrefs.GetInt(detectiveCar)==1;
	}

	public static bool captainCarBuyed()
	{
		return PlayerPrefs.GetInt(captainCar)==1;
	}

	public static bool desertBuyed()
	{
		return PlayerPrefs.GetInt(desert) == 1;
	}

	public static bool countryBuyed()
	{
		return PlayerPrefs.GetInt(country) == 1;
	}

	public static bool removeAdsBuyed()
	{
		return PlayerPrefs.GetInt(removeAds) == 1;
	}

	public void Restore()
	{
		Unibiller.restoreTransactions();
	}
	
	private void onCancelled (PurchasableItem item) {
		Debug.Log("Purchase cancelled: "+item.Id);
	}
	
	private void onFailed (PurchasableItem item) {
		Debug.Log("Purchase failed: "+item.Id);
	}

}
