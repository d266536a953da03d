/*
 * Stand-in for the host's pricing: prices from table PriceDetail and price types from table
 * PriceType.
 */
namespace Mediachase.Commerce.Pricing.CustomerPricing {
	/// <summary>The price types of table PriceType (other IDs are kept as they are).</summary>
	public enum PriceType { AllCustomers = 0, Customer = 1, CustomerPriceGroup = 2 }
}

namespace Mediachase.Commerce.Pricing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.ServiceLocation;
	using HostStubs;
	using Mediachase.Commerce.Catalog;
	using PriceType = Mediachase.Commerce.Pricing.CustomerPricing.PriceType;

	/// <summary>Whom a price is for: its price type.</summary>
	public class CustomerPricingInfo {
		public CustomerPricingInfo(PriceType priceTypeId) {
			PriceTypeId = priceTypeId;
		}

		public PriceType PriceTypeId { get; private set; }
	}

	public interface IPriceValue {
		MarketId MarketId { get; }
		Money UnitPrice { get; }
		CustomerPricingInfo CustomerPricing { get; }
		DateTime ValidFrom { get; }
		DateTime? ValidUntil { get; }
	}

	public class PriceValue : IPriceValue {
		public MarketId MarketId { get; set; }
		public Money UnitPrice { get; set; }
		public CustomerPricingInfo CustomerPricing { get; set; }
		public DateTime ValidFrom { get; set; }
		public DateTime? ValidUntil { get; set; }
	}

	/// <summary>An empty filter: every price.</summary>
	public class PriceFilter {
	}

	public interface IPriceService {
		/// <summary>The entry's prices valid at the time, in one market or, for MarketId.Empty, in every market.</summary>
		IEnumerable<IPriceValue> GetPrices(MarketId market, DateTime validOn, CatalogKey catalogKey, PriceFilter filter);
	}

	/// <summary>
	/// This stub's interface has no members and PriceDetailService implements nothing, while the
	/// platform's price detail service lists, saves and deletes price details.
	/// </summary>
	public interface IPriceDetailService {
	}

	[ServiceConfiguration(typeof(IPriceService))]
	public class PriceService : IPriceService {
		/// <summary>
		/// The filter argument is ignored here, so every price valid at the time comes back. The
		/// platform's price service narrows its result by the filter's quantity, currencies and
		/// customer pricing.
		/// </summary>
		public IEnumerable<IPriceValue> GetPrices(MarketId market, DateTime validOn, CatalogKey catalogKey, PriceFilter filter) {
			return HostSql.Query("SELECT MarketId, CurrencyCode, PriceTypeId, ValidFrom, ValidUntil, UnitPrice FROM PriceDetail"
				+ " WHERE CatalogEntryCode = @code AND (@market = '' OR MarketId = @market) AND ValidFrom <= @on AND (ValidUntil IS NULL OR ValidUntil > @on) ORDER BY PriceValueId",
				"@code", catalogKey.CatalogEntryCode, "@market", market.Value, "@on", validOn).Select(x => (IPriceValue)new PriceValue {
					MarketId = new MarketId((string)x[0]),
					UnitPrice = new Money(Convert.ToDecimal(x[5]), new Currency((string)x[1])),
					CustomerPricing = new CustomerPricingInfo((PriceType)Convert.ToInt32(x[2])),
					ValidFrom = HostSql.Date(x[3]),
					ValidUntil = x[4] == null ? (DateTime?)null : HostSql.Date(x[4])
				}).ToList();
		}
	}

	[ServiceConfiguration(typeof(IPriceDetailService))]
	public class PriceDetailService : IPriceDetailService {
	}

	public class PriceTypeDefinition {
		public PriceType PriceTypeId { get; set; }
		public string Description { get; set; }
	}

	public class PriceTypeConfiguration {
		/// <summary>Read from table PriceType each time.</summary>
		public static PriceTypeConfiguration Instance {
			get { return new PriceTypeConfiguration(); }
		}

		private PriceTypeConfiguration() {
			PriceTypeDefinitions = HostSql.Query("SELECT PriceTypeId, Description FROM PriceType ORDER BY PriceTypeId")
				.Select(x => new PriceTypeDefinition { PriceTypeId = (PriceType)Convert.ToInt32(x[0]), Description = (string)x[1] })
				.ToDictionary(x => x.PriceTypeId);
		}

		public IDictionary<PriceType, PriceTypeDefinition> PriceTypeDefinitions { get; private set; }
	}
}
