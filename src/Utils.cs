using Soomla.Store;

namespace Unity.Lang {

	public class Utils {

		/// <summary>
		/// The store balance of an item. Throws VirtualItemNotFoundException for an unknown item or
		/// before the store is initialized; callers catch it.
		/// </summary>
		public static int GetInt (string itemId) {
			return StoreInventory.GetItemBalance (itemId);
		}
	}
}
