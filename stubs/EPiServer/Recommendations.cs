/*
 * Stand-in for the host's remote recommendation service: checkout tracking data is the current
 * user's latest purchase order (the user name is the customer ID), and the recommendations sent
 * back are the products that hold the variants bought.
 */
namespace EPiServer.Recommendations.Tracking.Data {
	using System.Collections.Generic;

	public class TrackingData {
		public IList<string> LineItemCodes { get; set; }
	}

	public class TrackingResponseData {
		public IEnumerable<RecommendationsResponseData> SmartRecs { get; set; }
	}

	public class RecommendationsResponseData {
		public IEnumerable<RecommendationData> Recs { get; set; }
	}

	public class RecommendationData {
		public string RefCode { get; set; }
	}
}

namespace EPiServer.Recommendations.Tracking {
	using System.Linq;
	using System.Web;
	using EPiServer.Recommendations.Tracking.Data;
	using EPiServer.ServiceLocation;
	using HostStubs;

	public enum RetrieveRecommendationMode { Disabled, Enabled }

	public interface ITrackingService {
		TrackingResponseData Send(TrackingData trackingData, HttpContextBase httpContext, RetrieveRecommendationMode retrieveRecommendationMode);
	}

	[ServiceConfiguration(typeof(ITrackingService))]
	public class TrackingService : ITrackingService {
		/// <summary>SmartRecs is null when recommendations are not asked for.</summary>
		public TrackingResponseData Send(TrackingData trackingData, HttpContextBase httpContext, RetrieveRecommendationMode retrieveRecommendationMode) {
			if (retrieveRecommendationMode == RetrieveRecommendationMode.Disabled) {
				return new TrackingResponseData();
			}
			// The HTTP context is not read in this stub, whereas the host's service takes the user
			// and session for the tracking request from it.
			var codes = (trackingData.LineItemCodes ?? new string[0]).SelectMany(code => HostSql.Query("SELECT P.Code FROM CatalogEntry V"
				+ " INNER JOIN CatalogEntryRelation R ON R.ChildEntryId = V.CatalogEntryId AND R.RelationTypeId = @type"
				+ " INNER JOIN CatalogEntry P ON P.CatalogEntryId = R.ParentEntryId WHERE V.Code = @code ORDER BY R.SortOrder",
				"@type", "ProductVariation", "@code", code).Select(x => (string)x[0])).Distinct().ToList();
			return new TrackingResponseData {
				SmartRecs = new[] {
					new RecommendationsResponseData { Recs = codes.Select(x => new RecommendationData { RefCode = x }).ToList() }
				}
			};
		}
	}
}

namespace EPiServer.Recommendations.Commerce.Tracking {
	using System;
	using System.Linq;
	using System.Web;
	using EPiServer.Recommendations.Tracking.Data;
	using Mediachase.Commerce.Orders;

	public class TrackingDataFactory {
		public virtual TrackingData CreateCheckoutTrackingData(HttpContextBase httpContext) {
			var data = new TrackingData { LineItemCodes = new string[0] };
			var user = httpContext == null ? null : httpContext.User;
			Guid customerId;
			if (user != null && user.Identity != null && Guid.TryParse(user.Identity.Name, out customerId)) {
				var order = PurchaseOrder.GetMostRecentPurchaseOrder(customerId);
				if (order != null) {
					data.LineItemCodes = order.LineItems.Select(x => x.Code).ToList();
				}
			}
			return data;
		}
	}
}
