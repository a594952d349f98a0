// Stand-in for Stan's Assets mobile plug-ins (store billing, Game Center, Google Play): the store answers "not paid" and the services never sign in.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}

public abstract class ISN_Singleton<T> where T : ISN_Singleton<T>, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}

// Results

public class ISN_Result
{
	public bool IsSucceeded { get; private set; }

	internal ISN_Result(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public class ISN_Error
{
	public int Code { get; private set; }
	public string Description { get; private set; }

	internal ISN_Error(int code, string description)
	{
		Code = code;
		Description = description;
	}
}

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed
}

public class IOSStoreKitResult
{
	public string ProductIdentifier { get; private set; }
	public InAppPurchaseState State { get; private set; }

	internal IOSStoreKitResult(string productIdentifier, InAppPurchaseState state)
	{
		ProductIdentifier = productIdentifier;
		State = state;
	}
}

public class IOSStoreKitRestoreResult : ISN_Result
{
	public ISN_Error Error { get; private set; }

	internal IOSStoreKitRestoreResult(ISN_Error error) : base(error == null)
	{
		Error = error;
	}
}

// Named by the game's handler only: nothing here verifies receipts.
public class IOSStoreKitVerificationResponse
{
}

public class IOSProductTemplate
{
	public string Id { get; private set; }
	public string LocalizedPrice { get; private set; }
}

public class GoogleProductTemplate
{
	public string SKU { get; private set; }
	public string price { get; private set; }
}

public class GooglePurchaseTemplate
{
	public string SKU { get; private set; }

	internal GooglePurchaseTemplate(string sku)
	{
		SKU = sku;
	}
}

public class BillingResult
{
	public bool isSuccess { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	internal BillingResult(bool success, GooglePurchaseTemplate purchase)
	{
		isSuccess = success;
		this.purchase = purchase;
	}
}

public class GooglePlayResult
{
	public bool isSuccess { get; private set; }

	internal GooglePlayResult(bool success)
	{
		isSuccess = success;
	}
}

public class GooglePlayConnectionResult
{
	public int code { get; private set; }
	public bool IsSuccess { get; private set; }
}

// Store billing: only a purchase that a test marked paid goes through.

public class AndroidInventory
{
	internal List<string> owned = new List<string>();
	List<GoogleProductTemplate> m_Products = new List<GoogleProductTemplate>();

	// The store knows no catalogue here: no prices are listed.
	public List<GoogleProductTemplate> products { get { return m_Products; } }

	public bool IsProductPurchased(string sku)
	{
		return owned.Contains(sku);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	AndroidInventory m_Inventory = new AndroidInventory();
	List<string> paid = new List<string>();

	public AndroidInventory inventory { get { return m_Inventory; } }

	// The store is reachable: billing is set up.
	public void LoadStore()
	{
		Raise(ActionBillingSetupFinished, new BillingResult(true, null));
	}

	// For tests only: the next purchase of sku is paid for.
	public void MarkPaidForTest(string sku)
	{
		paid.Add(sku);
	}

	public void RetrieveProducDetails()
	{
		Raise(ActionRetrieveProducsFinished, new BillingResult(true, null));
	}

	/// <summary>
	/// Here the result is raised synchronously inside this call, whereas the real plug-in reports
	/// purchases later from the platform store, so a handler subscribed after the call sees
	/// nothing.
	/// </summary>
	public void Purchase(string sku)
	{
		if (!paid.Remove(sku)) {
			Raise(ActionProductPurchased, new BillingResult(false, null));
			return;
		}
		if (!m_Inventory.owned.Contains(sku))
			m_Inventory.owned.Add(sku);
		Raise(ActionProductPurchased, new BillingResult(true, new GooglePurchaseTemplate(sku)));
	}

	public void Consume(string sku)
	{
		if (!m_Inventory.owned.Remove(sku)) {
			Raise(ActionProductConsumed, new BillingResult(false, null));
			return;
		}
		Raise(ActionProductConsumed, new BillingResult(true, new GooglePurchaseTemplate(sku)));
	}

	static void Raise(Action<BillingResult> handler, BillingResult result)
	{
		if (handler != null)
			handler(result);
	}
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;

	// The store knows no catalogue here: no products are listed.
	List<IOSProductTemplate> m_Products = new List<IOSProductTemplate>();
	List<string> paid = new List<string>();
	List<string> bought = new List<string>();

	public List<IOSProductTemplate> Products { get { return m_Products; } }

	// The store is reachable: StoreKit starts.
	public void LoadStore()
	{
		Action<ISN_Result> handler = OnStoreKitInitComplete;
		if (handler != null)
			handler(new ISN_Result(true));
	}

	// For tests only: the next purchase of productId is paid for.
	public void MarkPaidForTest(string productId)
	{
		paid.Add(productId);
	}

	public void BuyProduct(string productId)
	{
		if (!paid.Remove(productId)) {
			RaiseTransaction(new IOSStoreKitResult(productId, InAppPurchaseState.Failed));
			return;
		}
		if (!bought.Contains(productId))
			bought.Add(productId);
		RaiseTransaction(new IOSStoreKitResult(productId, InAppPurchaseState.Purchased));
	}

	// What this session bought is restored; with nothing bought the restore fails.
	public void RestorePurchases()
	{
		foreach (string productId in bought.ToArray())
			RaiseTransaction(new IOSStoreKitResult(productId, InAppPurchaseState.Restored));
		IOSStoreKitRestoreResult result = new IOSStoreKitRestoreResult(bought.Count > 0 ? null : new ISN_Error(0, "No purchases to restore"));
		Action<IOSStoreKitRestoreResult> handler = OnRestoreComplete;
		if (handler != null)
			handler(result);
	}

	static void RaiseTransaction(IOSStoreKitResult result)
	{
		Action<IOSStoreKitResult> handler = OnTransactionComplete;
		if (handler != null)
			handler(result);
	}
}

// Game Center: never signed in.

public enum GK_TimeSpan
{
	ALL_TIME
}

public enum GK_CollectionType
{
	FRIENDS
}

public static class GameCenterManager
{
	// Never raised: achievements load after a sign-in.
	public static event Action<ISN_Result> OnAchievementsLoaded;
	public static event Action<ISN_Result> OnScoresListLoaded;
	public static event Action<ISN_Result> OnScoreSubmitted;

	/// <summary>
	/// Fixed at false in this stub; in the plug-in it becomes true once the player has signed in to
	/// Game Center.
	/// </summary>
	public static bool IsInitialized { get { return false; } }

	public static void ReportScore(long score, string leaderboardId)
	{
		// Reports a failed submission at once without sending anything, unlike the plug-in, which
		// submits the score to Game Center and reports later.
		Raise(OnScoreSubmitted);
	}

	public static void LoadScore(string leaderboardId, int startIndex, int length, GK_TimeSpan timeSpan, GK_CollectionType collection)
	{
		Raise(OnScoresListLoaded);
	}

	// Signed out: the progress is not sent.
	public static void SubmitAchievement(float percent, string achievementId)
	{
	}

	// Signed out: there is nothing to show.
	public static void ShowAchievements()
	{
	}

	static void Raise(Action<ISN_Result> handler)
	{
		if (handler != null)
			handler(new ISN_Result(false));
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Debug.Log(title + ": " + message);
	}
}

// Google Play: never connected.

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public enum GPAchievementState
{
	STATE_UNLOCKED
}

public class GPAchievement
{
	public string id { get; private set; }
	public int currentSteps { get; private set; }
	public int totalSteps { get; private set; }
	public GPAchievementState state { get; private set; }
}

public static class GooglePlayConnection
{
	public static GPConnectionState state { get { return GPConnectionState.STATE_DISCONNECTED; } }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;

	public static GooglePlayManager instance { get { return Instance; } }

	// Disconnected: no achievements were loaded.
	public GPAchievement GetAchievement(string achievementId)
	{
		return null;
	}

	public void LoadAchievements()
	{
		Action<GooglePlayResult> handler = ActionAchievementsLoaded;
		if (handler != null)
			handler(new GooglePlayResult(false));
	}

	// Disconnected: scores and achievements are not sent, and there is nothing to show.
	public void SubmitScore(string leaderboardId, long score)
	{
	}

	public void IncrementAchievementById(string achievementId, int numSteps)
	{
	}

	public void UnlockAchievementById(string achievementId)
	{
	}

	public void ShowAchievementsUI()
	{
	}
}

public static class AndroidMessage
{
	public static void Create(string title, string message)
	{
		Debug.Log(title + ": " + message);
	}
}
