/*
 * Answers two read-only GET endpoints under the nisapi prefix, which require HTTPS and pass
 * through the add-on version filter. GetAllMarkets logs the call, keeps only the enabled markets
 * from the Commerce market service and returns their IDs as strings. GetAllCustomers returns the
 * description of every configured price type. Both wrap their list in a ResponseContentMessage and
 * return it with status 200.
 */
using EPiServer.ServiceApi.Configuration;
using EPiServer.ServiceApi.Util;
using EPiServer.ServiceLocation;
using PELSALIA.Framework.Models.Services;
using PELSALIAJoinCMS.InDesignIntegration.Filter;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using Mediachase.Commerce.Pricing;
using Mediachase.Commerce.Pricing.CustomerPricing;
using Mediachase.Commerce.Markets;
using Mediachase.Commerce;

namespace RenleRa.InDesignIntegration.Controllers
{
    [RoutePrefix("nisapi")]
    [RequireHttps]
    [AddonVersionFilter]
    public class IdMarketController : ApiController
    {

        private readonly ApiCallLogger _logger = new ApiCallLogger(typeof(IdMarketController));

        private readonly IMarketService _marketService = null;
        public IdMarketController()
        {

            // Resolved once per controller instance; GetAllMarkets reads markets through it.
            _marketService = ServiceLocator.Current.GetInstance<Mediachase.Commerce.Markets.IMarketService>();

        }

        /// <summary>
        /// Load all the Market
        /// Response format Json
        /// GET nisapi/commerce/market
        /// </summary>
        [HttpGet]
        [Route("{version}/commerce/market", Name = "GetAllMarkets")]
        public IHttpActionResult GetAllMarkets()
        {
            _logger.LogGet("GetAllMarkets", Request);

            // Disabled markets are dropped here, so an empty list is returned when no market is
            // enabled.
            var marketIds = _marketService.GetAllMarkets().Where(m => m.IsEnabled).Select(m => m.MarketId.ToString()).ToList();

            var result = new ResponseContentMessage<List<string>>(marketIds);

            return Ok(result);
        }

        /// <summary>
        /// Load all the Customer types
        /// Response format Json
        /// GET nisapi/commerce/customer
        /// </summary>
        [HttpGet]
        [Route("{version}/commerce/customer", Name = "GetAllCustomers")]
        public IHttpActionResult GetAllCustomers()
        {
            var customerTypes = new List<string>();
            // Each price type definition adds one string, its Description, so two definitions with
            // the same description produce duplicate entries.
            foreach (var item in Mediachase.Commerce.Pricing.PriceTypeConfiguration.Instance.PriceTypeDefinitions)
            { 
                customerTypes.Add(item.Value.Description);
            }

            var result = new ResponseContentMessage<List<string>>(customerTypes);

            return Ok(result);
        }
    }
}
