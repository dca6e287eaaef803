/*
 * Receives Bazaar billing callbacks and turns them into coin rewards and status dialogs. All
 * twelve plugin events are subscribed in `OnEnable` and removed in `OnDisable`, though most
 * handlers are empty. A successful purchase is consumed right away, and coins are granted only
 * when the consume succeeds. `SaveCc`, `UpdateCc` and the dialogs go either to the game scene's
 * `GameManagerScript` or to the menu's `MenuButtonScript` on `gmmngr`, chosen by `page`.
 */
using System.Collections.Generic;
using BazaarPlugin;
using UnityEngine;
using UnityEngine.UI;
public class ListenerScpt : MonoBehaviour {
   //0->GameManager 1->MenuManager
    [SerializeField] private GameObject gmmngr;
    /// <summary>
    /// Selects the target component on `gmmngr`: 0 routes to `GameManagerScript`, any other value
    /// to `MenuButtonScript`.
    /// </summary>
    public int page=0;
    /// <summary>
    /// Handlers are static plugin events, so each subscription here is paired with a removal in
    /// `OnDisable` to keep disabled objects from receiving callbacks.
    /// </summary>
    void OnEnable() {
		// Listen to all events for illustration purposes
		BazaarPlugin.IABEventManager.billingSupportedEvent += billingSupportedEvent;
		BazaarPlugin.IABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		BazaarPlugin.IABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		BazaarPlugin.IABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		BazaarPlugin.IABEventManager.querySkuDetailsSucceededEvent += querySkuDetailsSucceededEvent;
		BazaarPlugin.IABEventManager.querySkuDetailsFailedEvent += querySkuDetailsFailedEvent;
		BazaarPlugin.IABEventManager.queryPurchasesSucceededEvent += queryPurchasesSucceededEvent;
		BazaarPlugin.IABEventManager.queryPurchasesFailedEvent += queryPurchasesFailedEvent;
		BazaarPlugin.IABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		BazaarPlugin.IABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		BazaarPlugin.IABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		BazaarPlugin.IABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable() {
		// Remove all event handlers
		BazaarPlugin.IABEventManager.billingSupportedEvent -= billingSupportedEvent;
		BazaarPlugin.IABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		BazaarPlugin.IABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		BazaarPlugin.IABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		BazaarPlugin.IABEventManager.querySkuDetailsSucceededEvent -= querySkuDetailsSucceededEvent;
		BazaarPlugin.IABEventManager.querySkuDetailsFailedEvent -= querySkuDetailsFailedEvent;
		BazaarPlugin.IABEventManager.queryPurchasesSucceededEvent -= queryPurchasesSucceededEvent;
		BazaarPlugin.IABEventManager.queryPurchasesFailedEvent -= queryPurchasesFailedEvent;
		BazaarPlugin.IABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		BazaarPlugin.IABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		BazaarPlugin.IABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		BazaarPlugin.IABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

    private void billingSupportedEvent() {
        // Once billing reports it is supported, the pending status dialog is closed.
        hideDialog();
	}
	private void billingNotSupportedEvent( string error ) {
    
    }
    private void queryInventorySucceededEvent( List<BazaarPurchase> purchases, List<BazaarSkuInfo> skus ) {

	}
	private void queryInventoryFailedEvent( string error ) {

	}
	private void querySkuDetailsSucceededEvent( List<BazaarSkuInfo> skus ) {

	}
	private void querySkuDetailsFailedEvent( string error ) {
 
	}
	private void queryPurchasesSucceededEvent( List<BazaarPurchase> purchases ) {

	}
	private void queryPurchasesFailedEvent( string error ) {

    }
    private void purchaseSucceededEvent(BazaarPurchase purchase)
    {
		
        // Consuming triggers `consumePurchaseSucceededEvent` or `consumePurchaseFailedEvent`, and
        // only the success path adds coins.
        BazaarIAB.consumeProduct(purchase.ProductId);
        showDialog("خرید موفقیت آمیز بود.\nبرای دریافت سکه کمی صبر کنید",false);
	}
	private void purchaseFailedEvent( string error ) {
        showDialog("خرید تکمیل نشد...",true);
	}
	private void consumePurchaseSucceededEvent( BazaarPurchase purchase )
    {
        // Product ids map to fixed amounts: 1 → 450, 2 → 1300, 3 → 2700, 4 → 6500, each also
        // raising a per-item counter through `SaveCc`; an unknown id grants nothing.
        if (purchase.ProductId == "Mrshd_1_pk")
        {
            if (page == 0)
            {

                gmmngr.GetComponent<GameManagerScript>().SaveCc(450, "itemPk1");
            }
            else
            {

                gmmngr.GetComponent<MenuButtonScript>().SaveCc(450, "itemPk1");
            }
            showDialog("+450 سکه اضافه شد", true);
        }
        else if(purchase.ProductId=="Mrshd_2_pk")
        {
            if (page == 0)
            {

                gmmngr.GetComponent<GameManagerScript>().SaveCc(1300, "itemPk2");
            }
            else
            {

                gmmngr.GetComponent<MenuButtonScript>().SaveCc(1300, "itemPk2");
            }
            showDialog("+1300 سکه اضافه شد", true);
        }
        else if (purchase.ProductId == "Mrshd_3_pk")
        {
            if (page == 0)
            {

                gmmngr.GetComponent<GameManagerScript>().SaveCc(2700, "itemPk3");
            }
            else
            {

                gmmngr.GetComponent<MenuButtonScript>().SaveCc(2700, "itemPk3");
            }
            showDialog("+2700 سکه اضافه شد", true);
        }
        else if (purchase.ProductId == "Mrshd_4_pk")
        {
            if (page == 0)
            {

                gmmngr.GetComponent<GameManagerScript>().SaveCc(6500, "itemPk4");
            }
            else
            {

                gmmngr.GetComponent<MenuButtonScript>().SaveCc(6500, "itemPk4");
            }
            showDialog("+6500 سکه اضافه شد", true);
        }
        // On the game page the coin display is refreshed after every consume, whether or not the
        // id matched.
        if (page == 0)
        {
            gmmngr.GetComponent<GameManagerScript>().UpdateCc();
        }


        
    }
	private void consumePurchaseFailedEvent( string error ) {
        // This dialog keeps its button visible, so the player can dismiss it.
        showDialog("مشکل در تکمیل عملیات خرید...\nلطفا بازی را ببندید و دوباره\nباز کنید تا سکه اضافه شود", true);
	}
    /// <summary>
    /// Dialog calls follow the same `page` routing as the coin updates, so `gmmngr` must carry the
    /// matching component.
    /// </summary>
    private void hideDialog()
    {
        if (page == 0)
        {
            gmmngr.GetComponent<GameManagerScript>().hideDialog();
        }
        else
        {
            gmmngr.GetComponent<MenuButtonScript>().hideDialog();
        }
    }

    private void showDialog(string expl,bool showBtn)
    {
        if (page == 0)
        {
            gmmngr.GetComponent<GameManagerScript>().showDialog(expl,showBtn);
        }
        else
        {
            gmmngr.GetComponent<MenuButtonScript>().showDialog(expl,showBtn);

        }
    }
}
