/*
 * The site's part of the host, as a commerce site that loads the add-on does it: its services,
 * its typed catalogue content (the fields meant for print carry [PrintingProperty]), the add-on's
 * attribute routes, and a checkout that turns a cart into a purchase order.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Http;
using EPiServer.Commerce.Catalog.ContentTypes;
using EPiServer.Commerce.Catalog.DataAnnotations;
using EPiServer.Commerce.Order;
using EPiServer.DataAbstraction.RuntimeModel;
using EPiServer.ServiceLocation;
using PELSALIAJoinCMS.Core.Attributes;
using PELSALIAJoinCMS.Core.Configuration;
using RenleRa.InDesignIntegration.Controllers;

namespace Example
{
    public static class Site
    {
        /// <summary>
        /// Registers the host's services and the add-on's [ServiceConfiguration] classes, and the
        /// site's typed content classes.
        /// </summary>
        public static void RegisterServices()
        {
            // As under ASP.NET, the add-on's settings are loaded at start and the site has an
            // application path, so that System.Web finds its configuration inside a request that
            // it does not host, such as the checkout's.
            AppConfig.Instance.ToString();
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            ServiceLocator.Current = new ServiceLocator();
            ServiceLocator.Current.RegisterConfigured(typeof(EPiServer.ContentRepository).Assembly);
            ServiceLocator.Current.RegisterConfigured(typeof(IDCatalogController).Assembly);
            ContentTypeModelRepository.RegisterModels(typeof(Site).Assembly);
        }

        public static HttpConfiguration Configure(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.EnsureInitialized();
            return config;
        }
    }

    [CatalogContentType(MetaClassName = "FashionProduct")]
    public class FashionProduct : ProductContent
    {
        [PrintingProperty]
        public virtual string Brand { get; set; }

        [PrintingProperty]
        public virtual string Description { get; set; }

        [PrintingProperty]
        public virtual string Colors { get; set; }

        [PrintingProperty]
        public virtual string Features { get; set; }

        public virtual string InternalNote { get; set; }
    }

    [CatalogContentType(MetaClassName = "FashionVariant")]
    public class FashionVariant : VariationContent
    {
        [PrintingProperty]
        public virtual string Size { get; set; }

        [PrintingProperty]
        public virtual string Color { get; set; }
    }

    /// <summary>
    /// POST checkout/{cartId}: saves the cart as a purchase order and deletes the cart, inside a
    /// System.Web request whose user is the cart's customer, as the site's checkout does. Answers
    /// the purchase order's ID.
    /// </summary>
    public class CheckoutController : ApiController
    {
        [HttpPost]
        [Route("checkout/{cartId:int}")]
        public IHttpActionResult Checkout(int cartId)
        {
            var orderRepository = ServiceLocator.Current.GetInstance<IOrderRepository>();
            var cart = orderRepository.Load(new OrderReference(cartId, Guid.Empty)) as ICart;
            if (cart == null)
            {
                return NotFound();
            }

            HttpContext.Current = new HttpContext(new HttpRequest("", Request.RequestUri.AbsoluteUri, ""), new HttpResponse(TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity(cart.CustomerId.ToString()), new string[0])
            };
            try
            {
                var order = orderRepository.SaveAsPurchaseOrder(cart);
                orderRepository.Delete(cart.OrderLink);
                return Ok(order.OrderGroupId);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
