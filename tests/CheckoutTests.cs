/*
 * Drives the checkout and print-binding routes through the host and checks what reaches the
 * InDesign Server listener on port 18381 and what is stored on the order. A checkout posts a cart
 * and expects one recommendation script call carrying the cart's product ids, a count and the new
 * order id. Binding a print file by route adds a system note to the order. Malformed ids give 400,
 * and absent files or orders give 404.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using EPiServer.Commerce.Order;
using InDesignServer;
using Mediachase.Commerce.Orders;
using PELSALIA.Framework.Utils;
using PELSALIAJoinCMS.InDesignIntegration.Repositories;
using EPiServer.ServiceLocation;
using Xunit;

/// <summary>
/// The print loop: a checkout asks InDesign Server for a recommendation document, and a print
/// file is bound to its order.
/// </summary>
public class CheckoutTests : Host {
    [Fact]
    public void CheckoutAsksForTheRecommendedProductsVariants() {
        using (var server = InDesignServerStandIn.Start("http://127.0.0.1:18381/", Path.Combine(Path.GetTempPath(), "indesign-tests"))) {
            // The route answers with the created order's id as plain text, which is then compared
            // with the script's orderId argument.
            var response = Send("checkout/2001", method: HttpMethod.Post);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var orderId = response.Content.ReadAsStringAsync().Result;

            var request = server.LastRequest;
            Assert.Equal("scripts/recommendation.jsx", request.ScriptFile);
            // Product ids arrive joined by commas, in the order 101, 102, 104.
            Assert.Equal("101,102,104", request.Arguments.Single(x => x.Key == "productIds").Value);
            Assert.Equal("5", request.Arguments.Single(x => x.Key == "count").Value);
            Assert.Equal(orderId, request.Arguments.Single(x => x.Key == "orderId").Value);
        }
    }

    [Fact]
    public void ACartDeletedOutsideARequestAsksForNothing() {
        using (var server = InDesignServerStandIn.Start("http://127.0.0.1:18381/", Path.Combine(Path.GetTempPath(), "indesign-tests"))) {
            var repository = ServiceLocator.Current.GetInstance<IOrderRepository>();
            var cart = new OrderReference(2001, new Guid("c0ffee00-0000-4000-8000-000000000001"));
            // The delete goes through the repository directly, with no HTTP request in flight, and
            // LastRequest must still be null after the cart is gone.
            repository.Delete(cart);
            Assert.Null(repository.Load(cart));
            Assert.Null(server.LastRequest);
        }
    }

    [Fact]
    public void PrintFileIsBoundToTheOrderAsASystemNote() {
        var siteId = ServiceLocator.Current.GetInstance<IInDesignContentRepository>().GetCurrentSiteId();
        // The folder segment of the route is the content id joined to the current site id; the
        // theory below shows that a bare "5" is refused.
        var folderId = NamingUtils.CombineContentIdWithCurrentSiteId(siteId, "5");

        Assert.Equal(HttpStatusCode.OK, Send("nisapi/1.0/commerce/bindingPrintToOrder/1001/" + folderId + "/recommendation-1001.pdf").StatusCode);

        // Single() also checks that binding adds exactly one note to order 1001.
        var note = PurchaseOrder.LoadByOrderGroupId(1001).Notes.Single();
        Assert.Equal("PELSALIA_RecommendationFile", note.Title);
        Assert.Equal("System", note.Type);
        Assert.Equal("http://127.0.0.1:8080/prints/recommendation-1001.pdf", note.Detail);
    }

    /// <summary>
    /// A bare folder id and a non-numeric order id give 400, while a file name not on disk or an
    /// unknown order 9999 gives 404.
    /// </summary>
    [Theory]
    [InlineData("1001/5/recommendation-1001.pdf", HttpStatusCode.BadRequest)]
    [InlineData("x/s_5/recommendation-1001.pdf", HttpStatusCode.BadRequest)]
    [InlineData("1001/s_5/missing.pdf", HttpStatusCode.NotFound)]
    [InlineData("9999/s_5/recommendation-1001.pdf", HttpStatusCode.NotFound)]
    public void BindingPrintToOrderRefusesBadIdsAndMissingFilesOrOrders(string path, HttpStatusCode status) {
        Assert.Equal(status, Send("nisapi/1.0/commerce/bindingPrintToOrder/" + path).StatusCode);
    }
}
