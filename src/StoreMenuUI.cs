using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreMenuUI : HelpUI {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static StoreMenuUI _instance;
	/// <summary>
	/// The hearts the player has.
	/// </summary>
	public UILabel hearts;
	/// <summary>
	/// The no-ads item, hidden once bought.
	/// </summary>
	public GameObject noAdsItem;

	/// <summary>
	/// Return instance
	/// </summary>
	public static StoreMenuUI instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(StoreMenuUI)) as StoreMenuUI;
			}
			return _instance;
		}
	}
	/// <summary>
	/// Shows the hearts and the items for sale.
	/// </summary>
	public void init(){
		hearts.text = PlayerData.currentHearts.ToString();
		noAdsItem.SetActive(!RENVATEC.USER_HAS_PURCHASED_ADS_FREE_PACKAGE);
	}
	/// <summary>
	/// Slides the store in.
	/// </summary>
	public new void OnPlayAnimation()
	{
		base.OnPlayAnimation();
		init();
	}
	/// <summary>
	/// A watched ad gives a heart.
	/// </summary>
	public void ShownAds(){
		GameData.instance.IncreaseHearts(1);
		init();
	}
	/// <summary>
	/// Bought hearts; in the game it goes back to the continue screen.
	/// </summary>
	public void BoughtHearts(int n){
		GameData.instance.IncreaseHearts(n);
		init();
		if(InGameUI.instance != null) InGameUI.instance.LoadPauseFromBought();
	}
	/// <summary>
	/// Records the no-ads purchase.
	/// </summary>
	public void BoughtAds(){
		RENVATEC.USER_HAS_PURCHASED_ADS_FREE_PACKAGE = true;
		ObscuredPrefs.SetBool(RENVATEC_Config.NO_ADS, true);
		noAdsItem.SetActive(false);
	}
}
