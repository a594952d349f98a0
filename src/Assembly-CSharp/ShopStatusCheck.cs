/*
 * Base for one shop row. Each subclass supplies the PlayerPrefs key, item type and benefit text,
 * and the base formats the row's cost labels. When the row's toggle is switched on, it fills the
 * shared preview panel on the parent ShopStatusWrapper and publishes the item's key, type and
 * price through static SurfaceButtons fields, which MasterMenuShopUtility's purchase popup reads.
 * Ownership comes from UtilityManager.CheckPurchase for the row, but straight from the PlayerPrefs
 * value for the preview and for Available.
 */
using UnityEngine;
using UnityEngine.UI;

// base class for access preferences to show toogle checks that
// the user has purchased the item
public abstract class ShopStatusCheck : MonoBehaviour
{
    /// <summary>
    /// Font size applied to both cost labels once an item shows as owned.
    /// </summary>
    const int ownedSize = 60, unownedSize = 55;

    /// <summary>
    /// Static and shared by every row. Each 3D colour is a darker partner for the matching 3D text.
    /// </summary>
    public static Color
            buyColor = new Color32(234, 173, 0, 255),
            buyColorInactive = new Color32(100, 100, 100, 255),
            ownedColor = new Color32(4, 109, 0, 255),
            ownedColor3D = new Color32(2, 56, 0, 255),
            purchaseColor = new Color32(171, 0, 0, 255),
            purchaseColor3D = new Color32(81, 0, 0, 255),
            purchaseColorInactive = new Color32(80, 80, 80, 255),
            purchaseColor3DInactive = new Color32(60, 60, 60, 255);

    /// <summary>
    /// Hex forms of ownedColor and purchaseColor.
    /// </summary>
    public static string ownedColorHex = "#046D00",
                unownedColorHex = "#AB0000";

    // the star cost of purchasing the object
    [SerializeField]
    protected Text costText, costText3D;
    [SerializeField]
    protected Sprite modImage;
    [SerializeField]
    protected string nameText, descriptionText;
    [SerializeField]
    protected int cost;
    /// <summary>
    /// When set, the item is not bought with stars: Available stays false, RenderRow leaves the
    /// cost labels untouched, and the preview shows UNLOCK with the buy button disabled.
    /// </summary>
    [SerializeField]
    protected bool achievementCost;

    protected Toggle toggle;
    protected ShopStatusWrapper shopTabWrapper;

    /// <summary>
    /// True only when all four hold: the player can afford cost, the item is not an achievement
    /// item, its PlayerPrefs value is 0 (not owned), and cost is positive. A zero-cost item is
    /// therefore never available.
    /// </summary>
    public bool Available
    {
        get
        {
            if (UtilityManager.CheckCurrentStarStuff(cost) && !achievementCost && PlayerPrefs.GetInt(StorageKey, 0) == 0 && cost > 0)
            {
                return true;
            }
            return false;
        }
    }

    public abstract StashSkinType itemType { get; }

    public abstract string StorageKey { get; }

    public abstract string BenefitText { get; }

    /// <summary>
    /// Caches the parent wrapper and this object's toggle. PreviewSelect quietly does nothing if
    /// either is missing.
    /// </summary>
    public void Awake()
    {
        shopTabWrapper = GetComponentInParent<ShopStatusWrapper>();
        toggle = GetComponent<Toggle>();
    }

    /// <summary>
    /// An unowned item with a positive cost shows FREE in owned green while the item doubler is
    /// active, otherwise its grouped cost in purchase red (e.g. 12500 as 12,500 under an English
    /// culture). Owned or zero-cost items show OWNED at ownedSize. Only serialized fields are used,
    /// so this works even before Awake has run.
    /// </summary>
    public virtual void RenderRow()
    {
        if (!UtilityManager.CheckPurchase(StorageKey) && cost > 0)
        {
            if (achievementCost)
            {
            }
            else
            {
                if (MarketplaceScript.ItemDoublerActive)
                {
                    costText.text = "FREE";
                    costText3D.text = "FREE";
                    costText.color = ownedColor;
                    costText3D.color = ownedColor3D;
                }
                else
                {
                    costText.text = cost.ToString("0,0");
                    costText3D.text = cost.ToString("0,0");
                    costText.color = purchaseColor;
                    costText3D.color = purchaseColor3D;
                }
            }
        }
        else
        {
            costText.text = "OWNED";
            costText3D.text = "OWNED";
            costText.color = ownedColor;
            costText3D.color = ownedColor3D;
            costText.fontSize = ownedSize;
            costText3D.fontSize = ownedSize;
        }
    }

    // When one of the toggle shops are toggled, bring up the mod image
    // currency cost, etc.
    public virtual void PreviewSelect()
    {
        if (shopTabWrapper == null)
        {
            return;
        }
        if (toggle == null)
        {
            return; // wrapper script is attached to the same object, it wouldn't work if this toggle doesn't exist
        }
        if (!toggle.isOn)
        {
            return; // another mod preview is selected
        }

        // initialize the preview
        shopTabWrapper.currentModPreview = this;

        // Published for the purchase flow: MasterMenuShopUtility.RequestPurchase reads
        // currentItemPrice to fill its popup.
        SurfaceButtons.currentItemChoice = StorageKey;
        SurfaceButtons.currentItemType = itemType;
        SurfaceButtons.currentItemPrice = cost;

        RenderRow();

        shopTabWrapper.modImage.sprite = modImage;
        shopTabWrapper.modName.text = nameText;
        shopTabWrapper.modName3D.text = nameText;
        shopTabWrapper.modDescription.text = descriptionText;
        // Turns <br> markers into line breaks, which is how a mod's pro and con text end up on
        // separate lines.
        shopTabWrapper.modPro.text = BenefitText.Replace("<br>", "\n");

        // Any nonzero PlayerPrefs value under StorageKey counts as owned here, as does a cost of
        // zero or less.
        if (PlayerPrefs.GetInt(StorageKey, 0) == 0 && cost > 0)
        {

            if (achievementCost)
            {
                shopTabWrapper.modCost.text = "UNLOCK";
                shopTabWrapper.modCost3D.text = "UNLOCK";
            }
            else
            {
                if (MarketplaceScript.ItemDoublerActive)
                {
                    shopTabWrapper.modCost.text = "FREE";
                    shopTabWrapper.modCost3D.text = "FREE";
                }
                else
                {
                    shopTabWrapper.modCost.text = cost.ToString("0,0");
                    shopTabWrapper.modCost3D.text = cost.ToString("0,0");
                }
            }
            shopTabWrapper.purchaseButton.gameObject.SetActive(true);

            // For unowned items the buy button stays visible, but it is enabled only when the cost
            // is affordable and the item is not an achievement item.
            if (UtilityManager.CheckCurrentStarStuff(cost) && !achievementCost)
            {
                shopTabWrapper.purchaseButton.interactable = true;
                shopTabWrapper.modBuyLabel.color = buyColor;
                shopTabWrapper.modCost.color = purchaseColor;
                shopTabWrapper.modCost3D.color = purchaseColor3D;
            }
            else
            {
                shopTabWrapper.purchaseButton.interactable = false;
                shopTabWrapper.modBuyLabel.color = buyColorInactive;
                shopTabWrapper.modCost.color = purchaseColorInactive;
                shopTabWrapper.modCost3D.color = purchaseColor3DInactive;
            }
        }
        else
        {
            shopTabWrapper.modCost.color = ownedColor;
            shopTabWrapper.modCost3D.color = ownedColor3D;
            shopTabWrapper.modBuyLabel.color = buyColor;
            shopTabWrapper.modCost.text = "OWNED";
            shopTabWrapper.modCost3D.text = "OWNED";
            shopTabWrapper.purchaseButton.gameObject.SetActive(false);
        }
    }
}
