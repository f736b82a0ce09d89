// Stand-in for the Soomla store: SoomlaStore, StoreInventory and StoreEvents, a virtual economy whose balances the device keeps in store.json in the host's data folder (callbacks on the next frame, as from the device); the market (billing) answers unpaid unless the host sets MarketPays.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Soomla.Store {

	public static class SoomlaStore {
		// Host side: set by a test to make market (real money) purchases pay.
		public static bool MarketPays;

		internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem> ();
		internal static Dictionary<string, int> balances = new Dictionary<string, int> ();

		static string FilePath {
			get { return Path.Combine (UnityEngine.Host.DataFolder, "store.json"); }
		}

		// Registers what the asset getters return; the balances are those the device keeps.
		public static void Initialize (IStoreAssets storeAssets) {
			if (File.Exists (FilePath)) {
				balances = JsonSerializer.Deserialize<Dictionary<string, int>> (File.ReadAllText (FilePath));
			}
			items.Clear ();
			foreach (VirtualItem item in storeAssets.GetCurrencies ()) items [item.ItemId] = item;
			foreach (VirtualItem item in storeAssets.GetGoods ()) items [item.ItemId] = item;
			foreach (VirtualItem item in storeAssets.GetCurrencyPacks ()) items [item.ItemId] = item;
			StoreEvents.Raise (() => StoreEvents.OnSoomlaStoreInitialized?.Invoke ());

			StoreEvents.Raise (() => StoreEvents.OnMarketItemsRefreshStarted?.Invoke ());
			List<MarketItem> marketItems = new List<MarketItem> ();
			foreach (VirtualItem item in items.Values) {
				PurchaseWithMarket market = (item as PurchasableVirtualItem)?.PurchaseType as PurchaseWithMarket;
				if (market != null) {
					market.MarketItem.MarketPriceAndCurrency = "$" + market.MarketItem.Price.ToString ("0.00", CultureInfo.InvariantCulture);
					market.MarketItem.MarketDescription = item.Description;
					marketItems.Add (market.MarketItem);
				}
			}
			StoreEvents.Raise (() => StoreEvents.OnMarketItemsRefreshFinished?.Invoke (marketItems));
		}

		// Without billing nothing is restored.
		public static void RestoreTransactions () {
			StoreEvents.Raise (() => StoreEvents.OnRestoreTransactionsStarted?.Invoke ());
			StoreEvents.Raise (() => StoreEvents.OnRestoreTransactionsFinished?.Invoke (false));
		}

		public static bool TransactionsAlreadyRestored () {
			return false;
		}

		// Written on each change, as PlayerPrefs are.
		internal static void SetBalance (string itemId, int balance) {
			balances [itemId] = balance;
			Directory.CreateDirectory (UnityEngine.Host.DataFolder);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (balances));
		}

		internal static VirtualItem Find (string itemId) {
			VirtualItem item;
			if (!items.TryGetValue (itemId, out item)) {
				throw new VirtualItemNotFoundException (itemId);
			}
			return item;
		}

		internal static void Reset () {
			items.Clear ();
			balances.Clear ();
			MarketPays = false;
			StoreEvents.Reset ();
		}
	}

	public static class StoreInventory {
		public static void GiveItem (string itemId, int amount) {
			SoomlaStore.Find (itemId).Give (amount);
		}

		public static void TakeItem (string itemId, int amount) {
			SoomlaStore.Find (itemId).Give (-amount);
		}

		public static int GetItemBalance (string itemId) {
			return SoomlaStore.Find (itemId).Balance;
		}

		public static void BuyItem (string itemId) {
			BuyItem (itemId, "");
		}

		public static void BuyItem (string itemId, string payload) {
			PurchasableVirtualItem pvi = (PurchasableVirtualItem)SoomlaStore.Find (itemId);
			PurchaseWithVirtualItem price = pvi.PurchaseType as PurchaseWithVirtualItem;
			if (price != null) {
				VirtualItem funds = SoomlaStore.Find (price.TargetItemId);
				if (funds.Balance < price.Amount) {
					throw new InsufficientFundsException (price.TargetItemId);
				}
				StoreEvents.Raise (() => StoreEvents.OnItemPurchaseStarted?.Invoke (pvi));
				funds.Give (-price.Amount);
				pvi.Give (1);
			} else {
				StoreEvents.Raise (() => StoreEvents.OnMarketPurchaseStarted?.Invoke (pvi));
				if (!SoomlaStore.MarketPays) {
					StoreEvents.Raise (() => StoreEvents.OnMarketPurchaseCancelled?.Invoke (pvi));
					return;
				}
				pvi.Give (1);
				StoreEvents.Raise (() => StoreEvents.OnMarketPurchase?.Invoke (pvi, payload, new Dictionary<string, string> ()));
			}
			StoreEvents.Raise (() => StoreEvents.OnItemPurchased?.Invoke (pvi, payload));
		}
	}

	// Every event the game subscribes to; those with no cause here (refunds, equipping, upgrades,
	// billing and service state, a failed market refresh) are never raised.
	// The SDK's callbacks come from the device's store on a later frame: they are queued here and a
	// hidden object kept across scenes delivers them, in order, on the next frame.
	public static class StoreEvents {
		public static System.Action OnSoomlaStoreInitialized;
		public static System.Action OnBillingSupported;
		public static System.Action OnBillingNotSupported;
		public static System.Action OnIabServiceStarted;
		public static System.Action OnIabServiceStopped;
		public static System.Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static System.Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static System.Action<EquippableVG> OnGoodEquipped;
		public static System.Action<EquippableVG> OnGoodUnEquipped;
		public static System.Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static System.Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static System.Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static System.Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static System.Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static System.Action<PurchasableVirtualItem> OnMarketRefund;
		public static System.Action OnMarketItemsRefreshStarted;
		public static System.Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static System.Action<string> OnMarketItemsRefreshFailed;
		public static System.Action OnRestoreTransactionsStarted;
		public static System.Action<bool> OnRestoreTransactionsFinished;

		static readonly Queue<System.Action> pending = new Queue<System.Action> ();
		static Delivery delivery;

		internal static void Raise (System.Action callback) {
			pending.Enqueue (callback);
			if (delivery == null) {
				UnityEngine.GameObject host = new UnityEngine.GameObject ("StoreEvents");
				UnityEngine.Object.DontDestroyOnLoad (host);
				delivery = host.AddComponent<Delivery> ();
			}
		}

		class Delivery : UnityEngine.MonoBehaviour {
			void Update () {
				for (int n = pending.Count; n > 0; n--) {
					pending.Dequeue () ();
				}
			}
		}

		internal static void Reset () {
			pending.Clear ();
			delivery = null;
			foreach (System.Reflection.FieldInfo field in typeof (StoreEvents).GetFields ()) {
				field.SetValue (null, null);
			}
		}
	}
}
