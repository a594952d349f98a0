/*
 * Fills the shop menu labels. It marks the doublers and ultra pack as owned, writes store prices
 * onto matching buttons on iOS and Android, and shows pack sizes doubled when the star stuff
 * doubler is owned. RenderText runs in OnEnable, again in Start, and on each
 * MarketplaceScript.OnPurchaseValid while enabled, so labels catch up after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class MasterMenuBuyMore : MonoBehaviour {
	
	public Text text_SSSmall;
	public Text text_SSMedium;
	public Text text_SSLarge;
	
	public Text buyText_SSDoubler3D;
	public Text buyText_SSDoubler;
	public Text buyText_ItemDoubler3D;
	public Text buyText_ItemDoubler;
	public Text buyText_ultraPack3D;
	public Text buyText_ultraPack;
	
	public Toggle starStuffSmallButton;
	public Toggle starStuffMediumButton;
	public Toggle starStuffLargeButton;
	
	public Toggle doublerStarStuffButton;
	public Toggle doublerItemButton;
	public Toggle fullPurchaseButton;

	public Toggle restorePurchasesButton;
	
	public GameObject doublerStarStuffOwnedGO;
	public GameObject doublerItemOwnedGO;
	public GameObject fullPurchaseOwnedGO;
	
	public GameObject starPack1;
	public GameObject starPack2;
	public GameObject starPack3;

	public GameObject restoreButton;
	
	// Use this for initialization
	void Start () {
		RenderText ();
	}
	
	void OnEnable(){
		RenderText ();
		MarketplaceScript.OnPurchaseValid += RenderText;
	}
	
	void OnDisable(){
		MarketplaceScript.OnPurchaseValid -= RenderText;
	}

	public void RenderText(){

		// Multiplier for the pack amounts at the end: with the doubler the small pack reads 100000
		// instead of 50000.
		int unitCount = 1;
		// Owned states are only switched on here, never off.
		if (MarketplaceScript.HasSSDoubler) {
			unitCount = 2;
			buyText_SSDoubler.text = "OWNED";
			buyText_SSDoubler3D.text = "OWNED";
			doublerStarStuffButton.interactable = false;
			doublerStarStuffOwnedGO.SetActive(true);
		}
		if (MarketplaceScript.HasItemDoubler) {
			buyText_ItemDoubler.text = "OWNED";
			buyText_ItemDoubler3D.text = "OWNED";
			doublerItemButton.interactable = false;
			doublerItemOwnedGO.SetActive(true);
		}
		
		if (MarketplaceScript.HasUltraPack) {
			buyText_ultraPack.text = "OWNED";
			buyText_ultraPack3D.text = "OWNED";
			fullPurchaseButton.interactable = false;
			fullPurchaseOwnedGO.SetActive(true);
		}

		// Matches each product by id; unknown ids are skipped, and unmatched buttons keep their
		// text.
		if (Application.platform == RuntimePlatform.IPhonePlayer && MarketplaceScript.iosProducts != null) {
			for (int i = 0; i < MarketplaceScript.iosProducts.Count; i++) {

				Toggle chosenButton = null;
				if (MarketplaceScript.iosProducts[i].Id == "starstuff2000") {
					chosenButton = starStuffSmallButton;
				} else if (MarketplaceScript.iosProducts[i].Id == "starstuff5000") {
					chosenButton = starStuffMediumButton;
				} else if (MarketplaceScript.iosProducts[i].Id == "starstuff10000") {
					chosenButton = starStuffLargeButton;
				} else if (MarketplaceScript.iosProducts[i].Id == "starstuffdoubler") {
					chosenButton = doublerStarStuffButton;
				} else if (MarketplaceScript.iosProducts[i].Id == "itemdoubler") {
					chosenButton = doublerItemButton;
				} else if (MarketplaceScript.iosProducts[i].Id == "ultrapack2") {
					chosenButton = fullPurchaseButton;
				} 


				if (chosenButton != null){
					// Every Text under the toggle, nested labels included, gets the price.
					Text[] allTexts = chosenButton.GetComponentsInChildren<Text>();
					foreach (Text text in allTexts) {
						text.text = MarketplaceScript.iosProducts[i].LocalizedPrice;
					}
				}
			}
		}else if (Application.platform == RuntimePlatform.Android) {
			if (restorePurchasesButton != null)
				Destroy(restorePurchasesButton.gameObject);

			if (MarketplaceScript.androidProducts != null) {
				for (int i = 0; i < MarketplaceScript.androidProducts.Count; i++) {
					
					Toggle chosenButton = null;
					if (MarketplaceScript.androidProducts[i].SKU == "starstuff2000") {
						chosenButton = starStuffSmallButton;
					} else if (MarketplaceScript.androidProducts[i].SKU == "starstuff5000") {
						chosenButton = starStuffMediumButton;
					} else if (MarketplaceScript.androidProducts[i].SKU == "starstuff10000") {
						chosenButton = starStuffLargeButton;
					} else if (MarketplaceScript.androidProducts[i].SKU == "starstuffdoubler") {
						chosenButton = doublerStarStuffButton;
					} else if (MarketplaceScript.androidProducts[i].SKU == "itemdoubler") {
						chosenButton = doublerItemButton;
					} else if (MarketplaceScript.androidProducts[i].SKU == "ultrapack2") {
						chosenButton = fullPurchaseButton;
					} 
					
					if (chosenButton != null){
						Text[] allTexts = chosenButton.GetComponentsInChildren<Text>();
						foreach (Text text in allTexts) {
							text.text = MarketplaceScript.androidProducts[i].price;
						}
					}
				}
			}
		}
		
		// These run on every platform after the price loops, each base amount times unitCount.
		text_SSSmall.text = "Get yourself a nice package of <color=yellow>" + 50000 * unitCount + "</color> star stuff! Hot stuff!";
		text_SSMedium.text = "Get yourself an awesome package of <color=yellow>" + 150000 * unitCount + "</color> star stuff! Hot stuff!";
		text_SSLarge.text =  "Get yourself an AMAZING package of <color=yellow>" + 300000 * unitCount + "</color> star stuff! Hot stuff!";
	}
}
