/*
 * Start registers every product id as non-consumable and starts Unity IAP with this object as
 * listener. The store then calls OnInitialized, which keeps the controller that Buy needs, so a
 * Buy before that only logs and returns. The store answers each purchase with either
 * ProcessPurchase, which maps the product id back to its entry and runs OnPurchased, or
 * OnPurchaseFailed, which only logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace Assets.Sdk.Source
{
	/// <summary>
	/// Sells the products set in the inspector through Unity IAP. Buy takes a product's alias, and
	/// only a completed purchase runs that product's OnPurchased.
	/// </summary>
	public class UnityIAPManager : MonoBehaviour, IStoreListener
	{
		[Serializable]
		public class IAPProduct
		{
			public string Alias;

			public string ProductId;

			public UnityEvent OnPurchased = new UnityEvent();
		}

		public List<IAPProduct> Products = new List<IAPProduct>();

		private IStoreController storeController;

		public void Start()
		{
			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			Products.ForEach(p => builder.AddProduct(p.ProductId, ProductType.NonConsumable));
			UnityPurchasing.Initialize(this, builder);
		}

		public void Buy(string alias)
		{
			if (storeController == null)
			{
				Debug.Log("Store is not initialized, aborted purchase of " + alias);
				return;
			}

			// An unknown alias only logs. With duplicate aliases the first entry wins.
			IAPProduct product = Products.Find(p => p.Alias == alias);
			if (product == null)
			{
				Debug.Log("Unknown product " + alias);
				return;
			}

			storeController.InitiatePurchase(product.ProductId);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			storeController = controller;
			Debug.Log("Store is initialized");
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			IAPProduct product = Products.Find(p => p.ProductId == e.purchasedProduct.definition.id);
			Debug.Log("Purchased " + product.Alias);
			product.OnPurchased.Invoke();
			// Complete tells the store the purchase is finished, so it is not delivered again.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			Debug.LogWarning(string.Format("Purchase of {0} failed: {1}", product.definition.id, reason));
		}
	}
}
