/*
 * Stand-in for the host's order classes: carts and purchase orders read from and written to tables
 * OrderGroup (OrderType 'Cart' or 'PurchaseOrder'), LineItem and OrderNote.
 */
namespace Mediachase.Commerce.Orders {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.Commerce.Order;
	using HostStubs;

	public enum OrderNoteTypes { Custom, System }

	public abstract class OrderGroup : IOrderGroup {
		public int OrderGroupId { get; internal set; }
		public Guid CustomerId { get; set; }
		public string Name { get; set; }
		public MarketId MarketId { get; set; }
		public Currency Currency { get; set; }
		public DateTime Created { get; set; }
		/// <summary>
		/// Line items hang directly on the order in this stub, whereas the library keeps them
		/// inside the order's forms and shipments.
		/// </summary>
		public IList<ILineItem> LineItems { get; } = new List<ILineItem>();
		public ICollection<IOrderNote> Notes { get; } = new List<IOrderNote>();

		public OrderReference OrderLink {
			get { return new OrderReference(OrderGroupId, CustomerId); }
		}

		internal abstract string OrderType { get; }

		internal static OrderGroup Load(int orderGroupId) {
			var row = HostSql.Query("SELECT CustomerId, Name, OrderType, MarketId, Currency, Created FROM OrderGroup WHERE OrderGroupId = @id", "@id", orderGroupId).FirstOrDefault();
			if (row == null) {
				return null;
			}
			var order = (string)row[2] == "Cart" ? new Cart() : (OrderGroup)new PurchaseOrder();
			order.OrderGroupId = orderGroupId;
			order.CustomerId = new Guid((string)row[0]);
			order.Name = (string)row[1];
			order.MarketId = new MarketId((string)row[3]);
			order.Currency = new Currency((string)row[4]);
			order.Created = HostSql.Date(row[5]);
			foreach (var line in HostSql.Query("SELECT Code, Quantity, PlacedPrice FROM LineItem WHERE OrderGroupId = @id ORDER BY LineItemId", "@id", orderGroupId)) {
				order.LineItems.Add(new LineItem { Code = (string)line[0], Quantity = Convert.ToDecimal(line[1]), PlacedPrice = Convert.ToDecimal(line[2]) });
			}
			foreach (var note in HostSql.Query("SELECT CustomerId, Type, Created, Detail, Title FROM OrderNote WHERE OrderGroupId = @id ORDER BY OrderNoteId", "@id", orderGroupId)) {
				order.Notes.Add(new OrderNote {
					CustomerId = note[0] == null ? Guid.Empty : new Guid((string)note[0]),
					Type = (string)note[1],
					Created = HostSql.Date(note[2]),
					Detail = (string)note[3],
					Title = (string)note[4]
				});
			}
			return order;
		}

		/// <summary>Inserts a new order (then given its ID) or updates one; its lines and notes are written anew.</summary>
		internal void Save() {
			HostSql.Batch(run => {
				var values = new object[] { "@id", OrderGroupId, "@customer", CustomerId, "@name", Name, "@type", OrderType, "@market", MarketId == null ? null : MarketId.Value,
					"@currency", Currency == null ? null : Currency.CurrencyCode, "@created", Created };
				if (OrderGroupId == 0) {
					OrderGroupId = (int)run("INSERT INTO OrderGroup (CustomerId, Name, OrderType, MarketId, Currency, Created) VALUES (@customer, @name, @type, @market, @currency, @created)", values);
				} else {
					run("UPDATE OrderGroup SET CustomerId = @customer, Name = @name, OrderType = @type, MarketId = @market, Currency = @currency, Created = @created WHERE OrderGroupId = @id", values);
				}
				run("DELETE FROM LineItem WHERE OrderGroupId = @id", new object[] { "@id", OrderGroupId });
				run("DELETE FROM OrderNote WHERE OrderGroupId = @id", new object[] { "@id", OrderGroupId });
				foreach (var line in LineItems) {
					run("INSERT INTO LineItem (OrderGroupId, Code, Quantity, PlacedPrice) VALUES (@id, @code, @quantity, @price)",
						new object[] { "@id", OrderGroupId, "@code", line.Code, "@quantity", line.Quantity, "@price", line.PlacedPrice });
				}
				foreach (var note in Notes) {
					run("INSERT INTO OrderNote (OrderGroupId, CustomerId, Title, Detail, Type, Created) VALUES (@id, @customer, @title, @detail, @type, @created)",
						new object[] { "@id", OrderGroupId, "@customer", note.CustomerId, "@title", note.Title, "@detail", note.Detail, "@type", note.Type, "@created", note.Created });
				}
			});
		}

		internal static void Delete(int orderGroupId) {
			HostSql.Batch(run => {
				foreach (var table in new[] { "OrderNote", "LineItem", "OrderGroup" }) {
					run("DELETE FROM " + table + " WHERE OrderGroupId = @id", new object[] { "@id", orderGroupId });
				}
			});
		}
	}

	public class Cart : OrderGroup, ICart {
		internal override string OrderType {
			get { return "Cart"; }
		}
	}

	public class PurchaseOrder : OrderGroup, IPurchaseOrder {
		internal override string OrderType {
			get { return "PurchaseOrder"; }
		}

		/// <summary>The customer's purchase order created last, or null.</summary>
		public static PurchaseOrder GetMostRecentPurchaseOrder(Guid customerId) {
			var id = HostSql.Scalar("SELECT OrderGroupId FROM OrderGroup WHERE CustomerId = @customer AND OrderType = @type ORDER BY Created DESC, OrderGroupId DESC LIMIT 1",
				"@customer", customerId, "@type", "PurchaseOrder");
			return id == null ? null : LoadByOrderGroupId(Convert.ToInt32(id));
		}

		public static PurchaseOrder LoadByOrderGroupId(int orderGroupId) {
			return Load(orderGroupId) as PurchaseOrder;
		}
	}

	public class LineItem : ILineItem {
		public string Code { get; set; }
		public decimal Quantity { get; set; }
		public decimal PlacedPrice { get; set; }
	}

	public class OrderNote : IOrderNote {
		public Guid CustomerId { get; set; }
		public string Type { get; set; }
		public DateTime Created { get; set; }
		public string Detail { get; set; }
		public string Title { get; set; }
	}
}
