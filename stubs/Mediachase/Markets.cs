/*
 * Stand-in for the host's markets and money: market IDs, markets from table Market, currencies
 * (with the symbol of a region that uses them) and money amounts.
 */
namespace Mediachase.Commerce {
	using System;
	using System.Collections.Concurrent;
	using System.Globalization;
	using System.Linq;

	public class MarketId {
		public static readonly MarketId Empty = new MarketId(string.Empty);

		public MarketId(string value) {
			Value = value ?? string.Empty;
		}

		public string Value { get; private set; }

		public override bool Equals(object obj) {
			var other = obj as MarketId;
			return other != null && string.Equals(other.Value, Value, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode() {
			return Value.ToUpperInvariant().GetHashCode();
		}

		public override string ToString() {
			return Value;
		}
	}

	/// <summary>
	/// The library's IMarket also carries the market's name, description, default currency and
	/// language, countries, languages and currencies; this stub keeps only the ID and the enabled
	/// flag.
	/// </summary>
	public interface IMarket {
		MarketId MarketId { get; }
		bool IsEnabled { get; }
	}

	public class Currency {
		private static readonly ConcurrentDictionary<string, string> Symbols = new ConcurrentDictionary<string, string>();

		public Currency(string currencyCode) {
			CurrencyCode = (currencyCode ?? string.Empty).ToUpperInvariant();
		}

		public string CurrencyCode { get; private set; }

		/// <summary>Number format whose currency symbol is the one a region using the currency writes.</summary>
		public NumberFormatInfo Format {
			get {
				var format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
				format.CurrencySymbol = Symbols.GetOrAdd(CurrencyCode, code => CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(Region)
					.Where(x => x != null && x.ISOCurrencySymbol == code).Select(x => x.CurrencySymbol).FirstOrDefault() ?? code);
				return format;
			}
		}

		public override bool Equals(object obj) {
			var other = obj as Currency;
			return other != null && other.CurrencyCode == CurrencyCode;
		}

		public override int GetHashCode() {
			return CurrencyCode.GetHashCode();
		}

		public override string ToString() {
			return CurrencyCode;
		}

		private static RegionInfo Region(CultureInfo culture) {
			try {
				return new RegionInfo(culture.Name);
			} catch (ArgumentException) {
				return null;
			}
		}
	}

	/// <summary>
	/// This stub gives only comparison, equality and formatting, unlike the library's Money, which
	/// also has arithmetic operators and rounding.
	/// </summary>
	public struct Money : IComparable<Money> {
		public Money(decimal amount, Currency currency) {
			Amount = amount;
			Currency = currency;
		}

		public decimal Amount { get; private set; }
		public Currency Currency { get; private set; }

		/// <summary>Amounts compare only in the same currency.</summary>
		public int CompareTo(Money other) {
			if (!Equals(Currency, other.Currency)) {
				throw new ArgumentException("Money in different currencies can not be compared.");
			}
			return Amount.CompareTo(other.Amount);
		}

		public static bool operator ==(Money a, Money b) {
			return a.Amount == b.Amount && Equals(a.Currency, b.Currency);
		}

		public static bool operator !=(Money a, Money b) {
			return !(a == b);
		}

		public override bool Equals(object obj) {
			return obj is Money && this == (Money)obj;
		}

		public override int GetHashCode() {
			return Amount.GetHashCode() ^ (Currency == null ? 0 : Currency.GetHashCode());
		}

		public override string ToString() {
			return Currency == null ? Amount.ToString(CultureInfo.InvariantCulture) : Amount.ToString("C", Currency.Format);
		}
	}
}

namespace Mediachase.Commerce.Markets {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.ServiceLocation;
	using HostStubs;

	public interface IMarketService {
		IEnumerable<IMarket> GetAllMarkets();
		/// <summary>The market, or null.</summary>
		IMarket GetMarket(MarketId marketId);
	}

	public class Market : IMarket {
		public MarketId MarketId { get; set; }
		public bool IsEnabled { get; set; }
	}

	[ServiceConfiguration(typeof(IMarketService))]
	public class MarketService : IMarketService {
		public IEnumerable<IMarket> GetAllMarkets() {
			return Markets("SELECT MarketId, IsEnabled FROM Market ORDER BY MarketId");
		}

		public IMarket GetMarket(MarketId marketId) {
			return Markets("SELECT MarketId, IsEnabled FROM Market WHERE MarketId = @id", "@id", marketId.Value).FirstOrDefault();
		}

		private static List<IMarket> Markets(string sql, params object[] args) {
			return HostSql.Query(sql, args).Select(x => (IMarket)new Market { MarketId = new MarketId((string)x[0]), IsEnabled = Convert.ToInt32(x[1]) != 0 }).ToList();
		}
	}
}
