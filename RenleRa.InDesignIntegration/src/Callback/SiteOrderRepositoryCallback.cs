/*
 * Reacts to order-repository events, and only deletion does any work. On deletion it sends
 * checkout tracking for the current HTTP request and turns each recommended product into the
 * content IDs of its variants. It then asks the print-script utility for a recommendation document
 * tied to the customer's latest purchase order. The other callbacks are empty, and CheckoutInfo
 * holds cart totals as strings with line items built by GetCheckoutInfo.
 */
namespace RenleRa.InDesignIntegration.Callback {
	using EPiServer.Commerce.Catalog.ContentTypes;
	using EPiServer.Commerce.Order;
	using EPiServer.Core;
	using EPiServer.Globalization;
	using EPiServer.Logging;
	using EPiServer.Recommendations.Commerce.Tracking;
	using EPiServer.Recommendations.Tracking;
	using EPiServer.Recommendations.Tracking.Data;
	using EPiServer.ServiceLocation;
	using Mediachase.Commerce;
	using Mediachase.Commerce.Catalog;
	using Mediachase.Commerce.Orders;
	using PELSALIAJoinCMS.InDesignIntegration.Utils;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;

	/// <summary>
	/// Holder for cart totals already turned into strings. Every field starts as an empty string
	/// and the line item list as an empty list, so nothing reads as null unless a setter is given
	/// null.
	/// </summary>
	class CheckoutInfo {
		private string _currency;
		private string _subtotal;
		private string _shipping;
		private string _total;
		private string _language;
		private List<CartLineItem> _lineItems;

		public string Currency {
			get {
				return this._currency;
			}
			set {
				this._currency = value;
			}
		}
		public string Subtotal {
			get {
				return this._subtotal;
			}
			set {
				this._subtotal = value;
			}
		}
		public string Shipping {
			get {
				return this._shipping;
			}
			set {
				this._shipping = value;
			}
		}
		public string Total {
			get {
				return this._total;
			}
			set {
				this._total = value;
			}
		}
		public string Language {
			get {
				return this._language;
			}
			set {
				this._language = value;
			}
		}

		public void AddCartLineItem(CartLineItem lineItem) {
			this._lineItems.Add(lineItem);
		}

		public List<CartLineItem> GetCartLineItems() {
			return this._lineItems;
		}

		public CheckoutInfo() {
			this._currency = string.Empty;
			this._subtotal = string.Empty;
			this._shipping = string.Empty;
			this._total = string.Empty;
			this._language = string.Empty;
			this._lineItems = new List<CartLineItem>();
		}
	}

	/// <summary>
	/// Registered as a singleton, so one instance serves every request. The Injected fields are
	/// static and resolve their services from the service locator when used.
	/// </summary>
	[ServiceConfiguration(typeof(IOrderRepositoryCallback), Lifecycle = ServiceInstanceScope.Singleton)]
	public class SiteOrderRepositoryCallback : IOrderRepositoryCallback
	{
		#region Fields

		private static Injected<ITrackingService> _trackingService;
		private static Injected<TrackingDataFactory> _trackingDataFactory;
		private static Injected<EPiServer.IContentLoader> _contentLoader;
		private readonly ILogger _logger = LogManager.GetLogger();
		#endregion

		public void OnCreating(Guid customerId, string name) {

		}

		public void OnCreated(OrderReference orderReference) {
		}

		public void OnUpdating(OrderReference orderReference) {
		}

		public void OnUpdated(OrderReference orderReference) {
		}

		public void OnDeleting(OrderReference orderReference) {
		}

		/// <summary>
		/// Needs a live HTTP request, because the tracking context is built from
		/// HttpContext.Current; a deletion outside one, such as a scheduled cleanup, is not tracked.
		/// Nothing is generated when the tracking response carries no SmartRecs.
		/// </summary>
		public void OnDeleted(OrderReference orderReference) {
			if (HttpContext.Current == null) {
				return;
			}
			var context = HtmlRequestHelper.Controller();
			var productIdList = new List<string>();
			var trackingData = _trackingDataFactory.Service.CreateCheckoutTrackingData(context);
			TrackingResponseData response = _trackingService.Service.Send(trackingData, context, RetrieveRecommendationMode.Enabled);
			if(response.SmartRecs != null) {
				ReferenceConverter referenceConverter = ServiceLocator.Current.GetInstance<ReferenceConverter>();
				foreach(RecommendationsResponseData data in response.SmartRecs) {
					foreach(RecommendationData item in data.Recs) {
						// Each recommendation code is mapped to a product, and every variant of
						// that product in the preferred culture adds its content ID. The same
						// variant appears again if it is recommended twice.
						ContentReference contentLink = referenceConverter.GetContentLink(item.RefCode);
						var product = _contentLoader.Service.Get<ProductContent>(contentLink);
						var variations = _contentLoader.Service.GetItems(product.GetVariants(), ContentLanguage.PreferredCulture).Cast<VariationContent>();
						foreach (var variation in variations) {
							productIdList.Add(variation.ContentLink.ID.ToString());
						}
					}
				}
				// The document is keyed to the customer's most recent purchase order, not to the
				// deleted order. With no purchase order, the collected IDs are dropped.
				var orderGroup = PurchaseOrder.GetMostRecentPurchaseOrder(orderReference.CustomerId);
				if(orderGroup != null) {
					InDesignServerScriptUtils.GenerateRecommendationDocument(productIdList, 5, orderGroup.OrderGroupId.ToString());
				}
			}
		}

		/// <summary>
		/// Returns an empty CheckoutInfo when the reference does not load as a cart. Otherwise it
		/// copies code, quantity and placed price for each line and formats the totals with default
		/// ToString.
		/// </summary>
		private CheckoutInfo GetCheckoutInfo(OrderReference orderReference) {
			CheckoutInfo info = new CheckoutInfo();
			ICart cart = ServiceLocator.Current.GetInstance<IOrderRepository>().Load(orderReference) as ICart;
			if (cart == null) {
				return info;
			}
			foreach (ILineItem lineItem in cart.GetAllLineItems()) {
				var item = new CartLineItem() {
					CodeItem = lineItem.Code,
					Quantity = lineItem.Quantity,
					Price = lineItem.PlacedPrice
				};
				info.AddCartLineItem(item);
			}
			info.Currency = cart.Currency.ToString();
			info.Subtotal = cart.GetSubTotal().ToString();
			info.Shipping = cart.GetShippingSubTotal().ToString();
			info.Total = cart.GetTotal().ToString();
			info.Language = ContentLanguage.PreferredCulture.Name;
			return info;
		}
	}
}
