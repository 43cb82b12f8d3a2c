/*
 * Shows a purchase confirmation panel for the alley or bowling ball currently highlighted. The
 * kind comes from FutileMain.instance.PurchaseRequest and the index from player prefs. The
 * constructor loads the matching atlas so the item sprite can be built. Start lays out the coin
 * indicator, the background panel, the confirm menu, the item image, and a description and price
 * read from a bundled JSON resource, then flags the window as active in prefs. Confirm deducts the
 * price from the saved coin total and unlocks the item when the player can afford it, and
 * otherwise highlights the buy-coins option.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PurchaseWindowPage : AB2Page
{
    CoinIndicator coinIndicator;
    FContainer purchaseWindowContainer;

    FSprite background;

    PurchaseMenuItems purchaseMenuItems;

    FSprite item;
    FLabel itemDescription;
    FLabel itemPrice;

    SelectionDetails selectionDetails;

    public PurchaseWindowPage()
    {
        // Only alley and ball requests need an extra atlas; IAP and any other request load nothing
        // here.
        switch(FutileMain.instance.PurchaseRequest)
        {
            case PurchaseType.Alley:
                Futile.atlasManager.LoadAtlas("Atlases/PurchaseAlleysAtlas");
                break;
            case PurchaseType.BowlingBall:
                Futile.atlasManager.LoadAtlas("Atlases/PurchaseBowlingBallsAtlas");
                break;
            case PurchaseType.IAP:
                break;
            default:
                break;
        }
    }

    public CoinIndicator CoinIndicator
    {
        get
        {
            return coinIndicator;
        }
    }

    public override void Start()
    {

        coinIndicator = new CoinIndicator();
        AddChild(coinIndicator);

        purchaseWindowContainer = new FContainer();

        background = new FSprite("BackgroundPanel");
        // Raised by a tenth of its own height; the menu, item and labels are all positioned from
        // this sprite, so it must be created first.
        background.SetPosition(0,background.height*0.1f);
        purchaseWindowContainer.AddChild(background);

        purchaseMenuItems = new PurchaseMenuItems(background.width);
        purchaseWindowContainer.AddChild(purchaseMenuItems);
        // The menu sits 0.4 panel heights below the panel centre, and its confirm button's release
        // is routed to HandleConfirmButtonRelease.
        purchaseMenuItems.SetPosition(background.GetPosition().x,background.GetPosition().y-(background.height*0.4f));
        purchaseMenuItems.Confirm.SignalRelease+=HandleConfirmButtonRelease;
        purchaseMenuItems.scale = 0.7f;

        SetupItemSprite();
        SetupItemDescription();

        // PurchaseItem clears this flag again after a successful buy.
        PlayerPrefsX.SetBool("PurchaseWindowActive",true);
        
        AddChild(purchaseWindowContainer);
    }

    void SetupItemSprite()
    {
        switch(FutileMain.instance.PurchaseRequest)
        {
            case PurchaseType.Alley:
                // The sprite name is built from the highlighted index: index 3 gives "level_03",
                // and index 10 would give "level_010".
                item = new FSprite("level_0"+PlayerPrefs.GetInt("AlleyHighlighted"));
                item.SetPosition(background.GetPosition().x,background.GetPosition().y);
                purchaseWindowContainer.AddChild(item);
                break;
            case PurchaseType.BowlingBall:
                item = new FSprite("Ball"+PlayerPrefs.GetInt("BowlingBallHighlighted"));
                item.SetPosition(background.GetPosition().x,background.GetPosition().y);
                // Ball art is drawn at double size; alley art keeps its own size.
                item.scale = 2;
                purchaseWindowContainer.AddChild(item);
                break;
            default:
                break;
        }
    }

    void SetupItemDescription()
    {
        // Must run first, because both labels read selectionDetails, which this call fills.
        SetupJSONSelectionData();

        itemDescription = new FLabel(FutileMain.instance.fontEnglish,selectionDetails.Description);
        itemDescription.color = Color.blue;
        // Description and price sit near the panel top, at 0.535 and 0.465 of its height above the
        // container origin.
        itemDescription.SetPosition(0,background.height*0.535f);
        itemDescription.scale = 0.8f;
        purchaseWindowContainer.AddChild(itemDescription);

        itemPrice = new FLabel(FutileMain.instance.fontEnglish,selectionDetails.Price);
        itemPrice.color = Color.blue;
        itemPrice.SetPosition(0,background.height*0.465f);
        itemPrice.scale = 0.8f;
        purchaseWindowContainer.AddChild(itemPrice);
    }

    void SetupJSONSelectionData()
    {
        // The JSON maps "Alleys" and "BowlingBalls" to lists of objects, each with Description and
        // Price. The highlighted index picks the entry, so index 2 reads the third element.
        TextAsset jsonText = (TextAsset)Resources.Load("selectionDescription");
        Dictionary<string,object> selectionDescriptionDic = Json.Deserialize(jsonText.text) as Dictionary<string,object>;
        string lookup = null;
        int index = 0;

        switch(FutileMain.instance.PurchaseRequest)
        {
            case PurchaseType.Alley:
                lookup = "Alleys";
                index = PlayerPrefs.GetInt("AlleyHighlighted");
                break;
            case PurchaseType.BowlingBall:
                lookup = "BowlingBalls";
                index = PlayerPrefs.GetInt("BowlingBallHighlighted");
                break;
            default:
                break;
        }
        
        List<System.Object>selectionDic = selectionDescriptionDic[lookup] as List<System.Object>;
        selectionDetails = new SelectionDetails(selectionDic[index]);
    }

    void HandleConfirmButtonRelease(FButton button)
    {
        
        // SelectionDetails keeps the price as text, so it is parsed back here; a non-numeric price
        // makes Convert.ToInt32 throw.
        int price = Convert.ToInt32(selectionDetails.Price);
        int coins = PlayerPrefs.GetInt("TotalCoinsInGame");
        // Example: with 500 coins and a price of 300, 200 coins are saved; with 250 coins the
        // total is left untouched and the buy-coins option is highlighted instead.
        if(coins >= price)
        {
            PlayerPrefs.SetInt("TotalCoinsInGame",(coins-price));
            PurchaseItem();
            // Calls the menu's no-button handler with a null button once the purchase is done.
            purchaseMenuItems.HandleNoButtonRelease(null);
        }
        else
        {
            purchaseMenuItems.HighlightButtonBuyCoins();
        }
    }

    public void PurchaseItem()
    {
        // Cleared first, so the flag is off whatever purchase type follows.
        PlayerPrefsX.SetBool("PurchaseWindowActive",false);
        
        int index = 0;
        switch(FutileMain.instance.PurchaseRequest)
        {
            case PurchaseType.Alley:
                index = PlayerPrefs.GetInt("AlleyHighlighted");
                // Buying also equips the item: the highlighted index becomes the in-use index, and
                // an analytics event is logged with the item description.
                PlayerPrefs.SetInt("AlleyInUse",index);
                NativeWrapper.FlurryLogEvent("Buy Alley "+selectionDetails.Description);
                // Finds the selection object by name on each purchase, then marks the item
                // unlocked and available on its list handler before SaveData persists both
                // changes.
                GameObject levelSelection = GameObject.Find("LevelSelection");
                levelSelection.GetComponent<ItemListHandler>().UnlockedItem(index,true);
                levelSelection.GetComponent<ItemListHandler>().SetToAvailable(index);
                levelSelection.GetComponent<ItemListHandler>().SaveData();
                break;
            case PurchaseType.BowlingBall:
                index = PlayerPrefs.GetInt("BowlingBallHighlighted");
                PlayerPrefs.SetInt("BowlingBallInUse",index);
                NativeWrapper.FlurryLogEvent("Buy Ball "+selectionDetails.Description);
                GameObject ballSelection = GameObject.Find("BowlingBallSelection");
                ballSelection.GetComponent<ItemListHandler>().UnlockedItem(index,true);
                ballSelection.GetComponent<ItemListHandler>().SetToAvailable(index);
                ballSelection.GetComponent<ItemListHandler>().SaveData();
                break; 
            default:
                break;
        }
    }
}
