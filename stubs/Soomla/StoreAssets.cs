// Stand-in for the Soomla store's asset types (items, purchase types, market items, exceptions); no platform billing runs here.
using System;
using System.Collections.Generic;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public abstract class VirtualItem {
		public string Name;
		internal string Description;
		public string ItemId;

		protected VirtualItem (string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		internal virtual int Balance {
			get { int balance; SoomlaStore.balances.TryGetValue (ItemId, out balance); return balance; }
		}

		// A negative amount takes; a balance never goes below 0 (a lifetime good never above 1).
		internal virtual void Give (int amount) {
			int old = Balance;
			int balance = Math.Max (0, old + amount);
			if (this is LifetimeVG) {
				balance = Math.Min (1, balance);
			}
			SoomlaStore.SetBalance (ItemId, balance);
			if (this is VirtualCurrency) {
				StoreEvents.Raise (() => StoreEvents.OnCurrencyBalanceChanged?.Invoke ((VirtualCurrency)this, balance, balance - old));
			} else {
				StoreEvents.Raise (() => StoreEvents.OnGoodBalanceChanged?.Invoke ((VirtualGood)this, balance, balance - old));
			}
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood {
		public SingleUseVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	// Only named by an event handler; the game builds none.
	public class EquippableVG : LifetimeVG {
		EquippableVG () : base (null, null, null, null) { }
	}

	// A pack holds no balance of its own: giving or taking one gives or takes goodAmount of its good.
	public class SingleUsePackVG : VirtualGood {
		readonly string goodItemId;
		readonly int goodAmount;

		public SingleUsePackVG (string goodItemId, int goodAmount, string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) {
			this.goodItemId = goodItemId;
			this.goodAmount = goodAmount;
		}

		internal override void Give (int amount) {
			SoomlaStore.Find (goodItemId).Give (amount * goodAmount);
		}
	}

	// An upgrade level, bought for its price; the stand-in keeps it as a plain good.
	public class UpgradeVG : VirtualGood {
		/// <summary>
		/// goodItemId, nextItemId and prevItemId are dropped in this stub, while in Soomla they tie
		/// each level to the good it upgrades and to the levels before and after it.
		/// </summary>
		public UpgradeVG (string goodItemId, string nextItemId, string prevItemId, string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	// Like a pack: giving one gives currencyAmount of its currency.
	public class VirtualCurrencyPack : PurchasableVirtualItem {
		readonly int currencyAmount;
		readonly string currencyItemId;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) {
			this.currencyAmount = currencyAmount;
			this.currencyItemId = currencyItemId;
		}

		internal override void Give (int amount) {
			SoomlaStore.Find (currencyItemId).Give (amount * currencyAmount);
		}
	}

	public class VirtualCategory {
		/// <summary>
		/// Both arguments are ignored in this stub, unlike Soomla's VirtualCategory, which keeps
		/// the name and the list of good ids.
		/// </summary>
		public VirtualCategory (string name, List<string> goodItemIds) { }
	}

	public abstract class PurchaseType { }

	public class PurchaseWithVirtualItem : PurchaseType {
		internal string TargetItemId;
		internal int Amount;

		public PurchaseWithVirtualItem (string targetItemId, int amount) {
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;

		public PurchaseWithMarket (MarketItem marketItem) {
			MarketItem = marketItem;
		}

		public PurchaseWithMarket (string productId, double price) : this (new MarketItem (productId, price)) { }
	}

	// MarketPriceAndCurrency and MarketDescription are filled by the market refresh.
	public class MarketItem {
		public string ProductId;
		internal double Price;
		public string MarketPriceAndCurrency;
		public string MarketDescription;

		public MarketItem (string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException (string itemId) : base ("Virtual item was not found when searching with itemId=" + itemId) { }
	}

	public class InsufficientFundsException : Exception {
		public InsufficientFundsException (string itemId) : base ("You tried to buy with itemId: " + itemId + " but you don't have enough funds to buy it.") { }
	}
}
