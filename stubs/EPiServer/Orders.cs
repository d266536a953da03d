/*
 * Stand-in for the host's order API: carts and purchase orders with their line items and notes in
 * tables OrderGroup, LineItem and OrderNote, the order repository (which tells every registered
 * IOrderRepositoryCallback about creation, saving and deletion) and the cart totals.
 */
namespace EPiServer.Commerce.Order {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.ServiceLocation;
	using Mediachase.Commerce;
	using Mediachase.Commerce.Orders;

	public class OrderReference {
		public OrderReference(int orderGroupId, Guid customerId) {
			OrderGroupId = orderGroupId;
			CustomerId = customerId;
		}

		public int OrderGroupId { get; private set; }
		public Guid CustomerId { get; private set; }
	}

	public interface IOrderRepositoryCallback {
		void OnCreating(Guid customerId, string name);
		void OnCreated(OrderReference orderReference);
		void OnUpdating(OrderReference orderReference);
		void OnUpdated(OrderReference orderReference);
		void OnDeleting(OrderReference orderReference);
		void OnDeleted(OrderReference orderReference);
	}

	public interface IOrderGroup {
		OrderReference OrderLink { get; }
		Guid CustomerId { get; set; }
		string Name { get; set; }
		MarketId MarketId { get; set; }
		Currency Currency { get; set; }
		DateTime Created { get; set; }
		IList<ILineItem> LineItems { get; }
		ICollection<IOrderNote> Notes { get; }
	}

	public interface ICart : IOrderGroup {
	}

	public interface IPurchaseOrder : IOrderGroup {
	}

	public interface ILineItem {
		string Code { get; set; }
		decimal Quantity { get; set; }
		decimal PlacedPrice { get; set; }
	}

	public interface IOrderNote {
		Guid CustomerId { get; set; }
		string Type { get; set; }
		DateTime Created { get; set; }
		string Detail { get; set; }
		string Title { get; set; }
	}

	public interface IOrderGroupFactory {
		IOrderNote CreateOrderNote(IOrderGroup orderGroup);
	}

	public interface ILineItemCalculator {
	}

	public interface IOrderRepository {
		/// <summary>The cart or purchase order, or null.</summary>
		IOrderGroup Load(OrderReference orderLink);
		OrderReference Save(IOrderGroup order);
		/// <summary>Checkout: saves a copy of the cart as a new purchase order (the cart stays until deleted).</summary>
		OrderReference SaveAsPurchaseOrder(IOrderGroup cart);
		void Delete(OrderReference orderLink);
	}

	[ServiceConfiguration(typeof(IOrderGroupFactory))]
	public class OrderGroupFactory : IOrderGroupFactory {
		public IOrderNote CreateOrderNote(IOrderGroup orderGroup) {
			return new OrderNote { CustomerId = orderGroup.CustomerId, Created = DateTime.UtcNow };
		}
	}

	[ServiceConfiguration(typeof(ILineItemCalculator))]
	public class LineItemCalculator : ILineItemCalculator {
	}

	[ServiceConfiguration(typeof(IOrderRepository))]
	public class OrderRepository : IOrderRepository {
		public IOrderGroup Load(OrderReference orderLink) {
			return OrderGroup.Load(orderLink.OrderGroupId);
		}

		public OrderReference Save(IOrderGroup order) {
			var orderGroup = (OrderGroup)order;
			if (orderGroup.OrderGroupId == 0) {
				Callbacks().ForEach(x => x.OnCreating(order.CustomerId, order.Name));
				orderGroup.Save();
				Callbacks().ForEach(x => x.OnCreated(order.OrderLink));
			} else {
				Callbacks().ForEach(x => x.OnUpdating(order.OrderLink));
				orderGroup.Save();
				Callbacks().ForEach(x => x.OnUpdated(order.OrderLink));
			}
			return order.OrderLink;
		}

		public OrderReference SaveAsPurchaseOrder(IOrderGroup cart) {
			// Only these header fields, and each line's code, quantity and placed price, are
			// carried over, so the cart's notes stay behind. The host's SaveAsPurchaseOrder copies
			// the cart as a whole.
			var order = new PurchaseOrder { CustomerId = cart.CustomerId, Name = cart.Name, MarketId = cart.MarketId, Currency = cart.Currency, Created = DateTime.UtcNow };
			foreach (var line in cart.LineItems) {
				order.LineItems.Add(new LineItem { Code = line.Code, Quantity = line.Quantity, PlacedPrice = line.PlacedPrice });
			}
			return Save(order);
		}

		public void Delete(OrderReference orderLink) {
			Callbacks().ForEach(x => x.OnDeleting(orderLink));
			OrderGroup.Delete(orderLink.OrderGroupId);
			Callbacks().ForEach(x => x.OnDeleted(orderLink));
		}

		private static List<IOrderRepositoryCallback> Callbacks() {
			return ServiceLocator.Current.GetAllInstances<IOrderRepositoryCallback>().ToList();
		}
	}

	public static class OrderGroupExtensions {
		public static IEnumerable<ILineItem> GetAllLineItems(this IOrderGroup orderGroup) {
			return orderGroup.LineItems;
		}

		public static Money GetSubTotal(this IOrderGroup orderGroup) {
			return new Money(orderGroup.LineItems.Sum(x => x.Quantity * x.PlacedPrice), orderGroup.Currency);
		}

		/// <summary>Orders here carry no shipments, so no shipping cost.</summary>
		public static Money GetShippingSubTotal(this IOrderGroup orderGroup) {
			return new Money(0m, orderGroup.Currency);
		}

		/// <summary>Orders here carry no shipping or tax, so the total is the subtotal.</summary>
		public static Money GetTotal(this IOrderGroup orderGroup) {
			return orderGroup.GetSubTotal();
		}
	}
}
