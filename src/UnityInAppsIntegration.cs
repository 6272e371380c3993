/*
 * Connects the game to Unity IAP. Start stores the instance in THIS and, unless a controller
 * survives from an earlier scene, registers 17 consumable products and starts initialization.
 * OnInitialized keeps the controller and extensions in static fields. BuyProductID records the
 * chosen index before starting a purchase, and ProcessPurchase later reads that index to choose
 * which analytics events to log, how to update the "hsales" flag and which coin counter receives
 * Appcoin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

public class UnityInAppsIntegration : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Set in Start; InitializePurchasing reads the product list through it, so it must run after
	/// Start.
	/// </summary>
	public static UnityInAppsIntegration THIS;
	
	/// <summary>
	/// Static, so the store connection outlives scene loads; Start skips a second initialization
	/// when it is already set.
	/// </summary>
	private static IStoreController m_StoreController;
	
	private static IExtensionProvider m_StoreExtensionProvider;
	
    /// <summary>
    /// Coins credited by ProcessPurchase, which uses whatever value this field holds when the
    /// purchase completes.
    /// </summary>
    public static int Appcoin = 0;

	
	private static string[] kProductIDConsumableArray = new string[17];
	
	/// <summary>
	/// Index of the last requested product. ProcessPurchase classifies purchases by this value, not
	/// by the product in its arguments, and it stays 0 until BuyProductID runs.
	/// </summary>
	private int buyid = 0;
    

    public static string scstr;
    public static string specialstr;
    private string[] iapids = new string[]{"com.crazy.letter.wordsearch.tie1","com.crazy.letter.wordsearch.tie4","com.crazy.letter.wordsearch.tie10","com.crazy.letter.wordsearch.tie15","com.crazy.letter.wordsearch.tie40","com.crazy.letter.wordsearch.tie2","com.crazy.letter.wordsearch.tie4s","com.crazy.letter.wordsearch.tie10s","com.crazy.letter.wordsearch.tie15s","com.crazy.letter.wordsearch.tie40s","com.crazy.letter.wordsearch.connect.tie2s","com.crazy.letter.wordsearch.connect.tie1","com.crazy.letter.wordsearch.connect.tie3","com.crazy.letter.wordsearch.connect.tie5","com.crazy.letter.wordsearch.connect.tie10","com.crazy.letter.wordsearch.connect.tie20","com.crazy.letter.wordsearch.connect.tie50"};

	private void Start()
	{
		THIS = this;
		if (m_StoreController == null)
		{
			this.InitializePurchasing();
		}

    }


	public void InitializePurchasing()
	{
		if (this.IsInitialized())
		{
			return;
		}
		ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]);
		// Each product uses the same identifier on both the Apple and Google stores and is
		// registered as consumable, so it can be bought again and again.
		for (int i = 0; i < 17; i++)
		{
            kProductIDConsumableArray[i] = THIS.iapids[i];
			string key = UnityInAppsIntegration.kProductIDConsumableArray[i];
			string[] storeIDs = new string[]
			{
				"AppleAppStore"
			};
			IDs iDs = new IDs();
			iDs.Add(UnityInAppsIntegration.kProductIDConsumableArray[i], storeIDs);
			storeIDs = new string[]
			{
				"GooglePlay"
			};
			iDs.Add(UnityInAppsIntegration.kProductIDConsumableArray[i], storeIDs);
			configurationBuilder.AddProduct(key, ProductType.Consumable, iDs);
		}
		UnityPurchasing.Initialize(this, configurationBuilder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyProductID(int n)
	{
        buyid = n;
        // The array lookup happens before the try block, so an index outside 0–16 throws to the
        // caller instead of being logged.
        string productId = iapids[n];
        try
		{
			if (this.IsInitialized())
			{
				Product product = UnityInAppsIntegration.m_StoreController.products.WithID(productId);
				// A purchase starts only when the store knows the product and reports it as
				// buyable; otherwise the call just logs.
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					UnityInAppsIntegration.m_StoreController.InitiatePurchase(product);
				}
				else
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (Exception ex)
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + ex);
		}
	}

	public void RestorePurchases()
	{
		if (!this.IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// Restoring runs only on Apple platforms, and its callback only reports whether the
		// request finished.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			IAppleExtensions extension = UnityInAppsIntegration.m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			extension.RestoreTransactions(delegate(bool result)
			{
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
			return;
		}
		Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		UnityInAppsIntegration.m_StoreController = controller;
		UnityInAppsIntegration.m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        #region 统计第一次购买

        // "hsales" is 0 until the first purchase, so these first-purchase statistics are logged
        // once.
        if (PlayerPrefs.GetInt("hsales")==0)
        {
           #region 统计游戏安装时间到第一次购买时间
                string str1 = PlayerPrefs.GetString("anzhuandate");
                DateTime get1 = System.Convert.ToDateTime(str1);
                string now1 = DateTime.Now.ToShortDateString();
                TimeSpan ts5 = System.Convert.ToDateTime(now1) - get1;
                int arrival = ts5.Days;
                // Days from install to first purchase, with anything over 30 grouped into 31; the
                // hint counters below are grouped the same way at 11 and 31.
                if (arrival > 30)
                {
                    arrival = 31;
                }
            #endregion
            Dictionary<string, string> eventValue = new Dictionary<string, string>();
            eventValue.Add("day", arrival.ToString());
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("[firstbuy]anzhuang", eventValue);
            
            #region 免费道具的次数
            int hints = PlayerPrefs.GetInt("Nohins");
            if (hints > 10)
            {
                hints = 11;
            }
            eventValue.Clear();
            eventValue.Add("cishu", hints.ToString());
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("[finstbuy]Nohints", eventValue);

            hints = PlayerPrefs.GetInt("Tosc");
            if (hints > 30)
            {
                hints = 31;
            }
            eventValue.Clear();
            eventValue.Add("cishu", hints.ToString());
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEventWithParameters("[finstbuy]Tosc", eventValue);
            #endregion
        }
        
        // Indices 0, 10 and 11 set "hsales" to 1 only while it is still 0, so they never lower a
        // 2. Every other index sets it to 2 and calls AD.ad.remove().
        if (buyid==0 || buyid==11 || buyid==10)
        {
            if (PlayerPrefs.GetInt("hsales")==0)
            {
                PlayerPrefs.SetInt("hsales", 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt("hsales", 2);
            AD.ad.remove();
        }
        #endregion

        #region 统计商城特价购买
        // Indices 10–16 credit the shop coin counter and log shop events, 6–9 log the
        // special-offer events, and 0–5 log the general shop events.
        if (buyid > 9)
        {
            scjinbi.single.addcoin(Appcoin);
            if (Spesale.speflag)
            {
                string shijian = "[Space_special]"+ ShareClass.scen+"success";
                TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent(shijian);
            }
            else
            {
                string shijian = "[Space_shangc]" + ShareClass.scen + "success";
                TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent(shijian);
                // The suffix is the index within its group: buyid 12 logs "-2".
                TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[Space_Shangc]Totalbuysuccess-" + (buyid - 10).ToString());
                TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[Space_Shangc]Totalbuysuccess");
            }
        }else if (buyid>5)
        {
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent(specialstr);
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[SpecialSale]Totalbuysuccess-" + (buyid - 6).ToString());
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[SpecialSale]Totalbuysuccess");
        }
        else
        {
            // scstr and specialstr are static and keep their last value, so the event name comes
            // from whichever screen set it most recently.
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent(scstr);
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[Shangc]Totalbuysuccess-" + buyid.ToString());
            TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[Shangc]Totalbuysuccess");
        }
        #endregion

        PlaySound.Psound.playsound(2);
        // Indices below 10 credit the other coin counter, through its live instance when one
        // exists and through its static addcoin otherwise.
        if (buyid<10)
        {
            if (jinbi.single == null)
            {
                jinbi.addcoin(Appcoin);
            }
            else
            {
                jinbi.single.Setcoin(Appcoin);
            }
        }
        // Complete tells the store the purchase has been delivered, so it is not sent to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
