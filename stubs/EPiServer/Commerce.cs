/*
 * Stand-in for the host's catalogue content and marketing: product and variation content, the
 * product-variation links of table CatalogEntryRelation, and discount prices computed from the
 * Promotion and PriceDetail tables.
 */
namespace EPiServer.Commerce.Catalog.DataAnnotations {
	using System;

	/// <summary>Marks a site's typed catalogue content class with the meta class it stands for.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CatalogContentTypeAttribute : Attribute {
		public string MetaClassName { get; set; }
	}
}

namespace EPiServer.Commerce.Catalog.ContentTypes {
	using System.Collections.Generic;
	using EPiServer.Commerce.Catalog.Linking;
	using EPiServer.Core;
	using EPiServer.ServiceLocation;

	public class EntryContentBase : IContent {
		public string Name { get; set; }
		public ContentReference ContentLink { get; set; }
	}

	public class ProductContent : EntryContentBase {
		public IEnumerable<ContentReference> GetVariants() {
			return ServiceLocator.Current.GetInstance<ILinksRepository>().GetChildren(ContentLink);
		}
	}

	public class VariationContent : EntryContentBase {
		public IEnumerable<ContentReference> GetParentProducts(ILinksRepository linksRepository) {
			return linksRepository.GetParents(ContentLink);
		}
	}
}

namespace EPiServer.Commerce.Catalog.Linking {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.Core;
	using EPiServer.ServiceLocation;
	using HostStubs;

	/// <summary>Product-variation links between catalogue entries.</summary>
	public interface ILinksRepository {
		IEnumerable<ContentReference> GetParents(ContentReference child);
		IEnumerable<ContentReference> GetChildren(ContentReference parent);
	}

	[ServiceConfiguration(typeof(ILinksRepository))]
	public class LinksRepository : ILinksRepository {
		public IEnumerable<ContentReference> GetParents(ContentReference child) {
			return Links("SELECT ParentEntryId FROM CatalogEntryRelation WHERE ChildEntryId = @id AND RelationTypeId = @type ORDER BY SortOrder", child);
		}

		public IEnumerable<ContentReference> GetChildren(ContentReference parent) {
			return Links("SELECT ChildEntryId FROM CatalogEntryRelation WHERE ParentEntryId = @id AND RelationTypeId = @type ORDER BY SortOrder", parent);
		}

		private static IEnumerable<ContentReference> Links(string sql, ContentReference link) {
			return HostSql.Query(sql, "@id", link.ID, "@type", "ProductVariation").Select(x => new ContentReference(Convert.ToInt32(x[0]), "CatalogContent")).ToList();
		}
	}
}

namespace EPiServer.Commerce.Marketing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.Commerce.Order;
	using EPiServer.Core;
	using EPiServer.ServiceLocation;
	using HostStubs;
	using Mediachase.Commerce;
	using Mediachase.Commerce.Catalog;

	public interface IPromotionEngine {
		IEnumerable<DiscountedEntry> GetDiscountPrices(IEnumerable<ContentReference> entryLinks, IMarket market, Currency marketCurrency, ReferenceConverter referenceConverter, ILineItemCalculator lineItemCalculator);
	}

	public class DiscountedEntry {
		public IList<DiscountPrice> DiscountPrices { get; set; }
	}

	public class DiscountPrice {
		public Money Price { get; set; }
	}

	/// <summary>
	/// Each active promotion valid now for the entry (or every entry) in the market (or every market)
	/// takes its percentage off each of the entry's prices valid now in that market and currency.
	/// </summary>
	[ServiceConfiguration(typeof(IPromotionEngine))]
	public class PromotionEngine : IPromotionEngine {
		/// <summary>
		/// The reference converter and line item calculator are ignored in this stub, which finds
		/// entry codes with its own SQL join, unlike the host's engine, which works through those
		/// services.
		/// </summary>
		public IEnumerable<DiscountedEntry> GetDiscountPrices(IEnumerable<ContentReference> entryLinks, IMarket market, Currency marketCurrency, ReferenceConverter referenceConverter, ILineItemCalculator lineItemCalculator) {
			var now = DateTime.UtcNow;
			return entryLinks.Select(link => new DiscountedEntry {
				DiscountPrices = HostSql.Query("SELECT P.UnitPrice, R.PercentOff FROM CatalogEntry E"
					+ " INNER JOIN PriceDetail P ON P.CatalogEntryCode = E.Code"
					+ " INNER JOIN Promotion R ON (R.EntryCode IS NULL OR R.EntryCode = E.Code) AND (R.MarketId IS NULL OR R.MarketId = P.MarketId)"
					+ " WHERE E.CatalogEntryId = @id AND P.MarketId = @market AND P.CurrencyCode = @currency AND R.IsActive = 1"
					+ " AND P.ValidFrom <= @now AND (P.ValidUntil IS NULL OR P.ValidUntil > @now) AND R.ValidFrom <= @now AND (R.ValidUntil IS NULL OR R.ValidUntil > @now)",
					"@id", link.ID, "@market", market.MarketId.Value, "@currency", marketCurrency.CurrencyCode, "@now", now)
					.Select(x => {
						var price = Convert.ToDecimal(x[0]);
						return new DiscountPrice {
							Price = new Money(Math.Round(price * (100 - Convert.ToDecimal(x[1])) / 100, 2), marketCurrency)
						};
					}).ToList()
			}).ToList();
		}
	}
}
