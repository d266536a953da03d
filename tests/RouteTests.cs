/*
 * Calls each commerce route of the add-on through the host and checks the JSON against the seeded
 * Fashion and Kitchen catalogs. Listing routes take page number, page size, sort field and an
 * ascending flag in the path. An optional expression header filters the entries before paging.
 * Unknown catalogs, nodes and entries give 404, and any version other than 1.0 gives 400. The last
 * test builds node models directly from services the site registered.
 */
using System.Linq;
using System.Net;
using Mediachase.Commerce.Catalog;
using EPiServer.ServiceLocation;
using EPiServer.Web.Routing;
using RenleRa.InDesignIntegration.ConstructionModel;
using Xunit;

/// <summary>
/// One test per route, through the add-on's controllers as the site host joins them.
/// </summary>
public class RouteTests : Host {
    [Fact]
    public void MarketsAreTheEnabledOnesAndAnotherVersionIsRefused() {
        // The markets are sorted here, since the route's own order is not what is being checked.
        Assert.Equal(new[] { "SE", "US" }, Get("market").Select(x => (string)x).OrderBy(x => x));
        Assert.Equal(HttpStatusCode.BadRequest, Send("nisapi/2.0/commerce/market").StatusCode);
    }

    [Fact]
    public void CustomerTypesAreThePriceTypeDescriptions() {
        Assert.Equal(new[] { "All customers", "Customer", "Price group" }, Get("customer").Select(x => (string)x));
    }

    [Fact]
    public void CatalogsListsEveryCatalog() {
        var catalogs = Get("catalogs/catalogs");
        Assert.Equal(new[] { "Fashion", "Kitchen" }, catalogs.Select(x => (string)x["Name"]));
        Assert.Equal("USD", (string)catalogs[0]["DefaultCurrency"]);
    }

    [Fact]
    public void CatalogSubnodesAreItsRootNodes() {
        Assert.Equal(new[] { "mens", "womens" }, Get("catalogs/Fashion/subnodes").Select(x => (string)x["ID"]));
    }

    [Fact]
    public void CatalogEntriesArePagedAndFilteredPagesAreNotEmpty() {
        // This is page 1 of size 3 sorted by Code ascending; 7 entries make ceil(7/3) = 3 pages.
        var page = Get("catalogs/Fashion/entries/1/3/Code/true");
        Assert.Equal(new[] { "P-100", "P-103", "P-105" }, Codes(page));
        Assert.Equal(7, (int)page["TotalCount"]);
        Assert.Equal(3, (int)page["TotalPages"]);

        // Three variations match, so page 2 of size 2 holds only the third, V-104, while
        // TotalCount counts all three matches.
        var filtered = Get("catalogs/Fashion/entries/2/2/Code/true", "Type == \"Variation\"");
        Assert.Equal(new[] { "V-104" }, Codes(filtered));
        Assert.Equal(3, (int)filtered["TotalCount"]);
        Assert.Equal(HttpStatusCode.NotFound, Send("nisapi/1.0/commerce/catalogs/Nope/entries/1/3/Code/true").StatusCode);
    }

    [Fact]
    public void CatalogProductsAreActiveProductsInNoNode() {
        Assert.Equal(new[] { "P-105" }, Codes(Get("catalog/Fashion/products/1/10/Code/true")));
        // Catalog names match regardless of case.
        Assert.Equal(new[] { "P-105" }, Codes(Get("catalog/fashion/products/1/10/Code/true")));
    }

    [Fact]
    public void EntryIsTheFullModel() {
        // With no language header, the entry is still expected to carry SEO data for both en and
        // sv.
        var entry = Get("entry/x_101", language: null);
        Assert.Equal("Fashion", (string)entry["Catalog"]);
        Assert.Equal("FashionVariant", (string)entry["MetaClass"]);
        Assert.Equal("Standard", (string)entry["Variation"]["TaxCategory"]);
        Assert.Equal(2, (int)entry["Variation"]["Weight"]);
        Assert.Equal("http://127.0.0.1:8080/fashion/p-100", (string)entry["ProductLinkURL"]);
        Assert.Equal(new[] { "en", "sv" }, entry["SeoInformation"].Select(x => (string)x["LanguageCode"]));
        // Its own printing fields, then the parent product's; InternalNote is not for print.
        Assert.Equal(new[] { "Size", "Color", "Brand", "Description", "Colors", "Features" }, entry["MetaFields"].Select(x => (string)x["Name"]));
        var description = entry["MetaFields"].Single(x => (string)x["Name"] == "Description")["Data"];
        Assert.Equal(new[] { "en", "sv" }, description.Select(x => (string)x["Language"]));
        // Description values come back with their HTML markup removed.
        Assert.DoesNotContain("<", (string)description[0]["Value"]);
        Assert.Equal("/episerverapi/commerce/nodes/mens-shoes", (string)entry["Nodes"].Single()["Href"]);
        var asset = entry["Assets"].Single();
        Assert.Equal("/media/a1b2/c3d4/Thumbnail_red-shoe.jpg", (string)asset["ThumbnailUrl"]);
        Assert.Equal("5b0c7e1a-3f2d-4e8b-9a6c-1d2e3f4a5b6c_3", (string)asset["Properties"].Single(x => (string)x["Name"] == "ContentRef")["Value"]);
        Assert.Equal("nyc - 10", (string)entry["WarehouseInventories"].Single()["Title"]);
        // Picks the price whose properties include the market US.
        var us = entry["Prices"].Single(x => x["Properties"].Any(p => (string)p["Value"] == "US"))["Properties"];
        Assert.Equal("100", (string)us.Single(x => (string)x["Name"] == "Price")["Value"]);
        Assert.Equal("90", (string)us.Single(x => (string)x["Name"] == "DiscountPrice")["Value"]);
        Assert.Equal(2, entry["Prices"].Count());
        Assert.Equal("CrossSell", (string)Get("entry/x_100")["Associations"].Single()["Title"]);
        Assert.Equal(HttpStatusCode.NotFound, Send("nisapi/1.0/commerce/entry/x_999").StatusCode);
    }

    [Fact]
    public void EntryModelsOfPackagesOrphanVariationsAndMissingValues() {
        Assert.Equal("http://127.0.0.1:8080/kitchen/pk-202", (string)Get("entry/x_202")["ProductLinkURL"]);
        var orphan = Get("entry/x_203");
        Assert.Equal("http://127.0.0.1:8080/kitchen/v-203", (string)orphan["ProductLinkURL"]);
        Assert.Equal(2, (int)orphan["Variation"]["Weight"]);
        // No Colors chosen for the boot; the gift card has a description in Swedish alone.
        Assert.Empty(Get("entry/x_103")["MetaFields"].Single(x => (string)x["Name"] == "Colors")["Data"]);
        var description = Get("entry/x_105", language: null)["MetaFields"].Single(x => (string)x["Name"] == "Description");
        Assert.Equal("sv", (string)description["Data"].Single()["Language"]);
    }

    [Fact]
    public void EntriesAreTheListedOnesFilteredByExpression() {
        // Entry ids are prefixed and separated by semicolons, and the results keep the listed
        // order.
        Assert.Equal(new[] { "V-101", "V-104", "P-105" }, Codes(Get("entries", null, "a_101;a_104;a_105")));
        // The expression names prices by a prefix, then the market, then the customer type; P-105
        // meets neither condition.
        Assert.Equal(new[] { "V-101", "V-104" }, Codes(Get("entries", "PUS_Allcustomers > 100 || DPUS_Allcustomers == 90", "a_101;a_104;a_105")));
    }

    [Fact]
    public void NodeEntriesArePagedOrFiltered() {
        var page = Get("nodes/mens-shoes/entries/2/2/Code/true");
        // Page 2 of size 2 holds the third and fourth of the node's four entries by code.
        Assert.Equal(new[] { "V-101", "V-102" }, Codes(page));
        Assert.Equal(4, (int)page["TotalCount"]);
        // Node codes match regardless of case.
        Assert.Equal(new[] { "V-101", "V-102" }, Codes(Get("nodes/MENS-SHOES/entries/2/2/Code/true")));
        Assert.Equal(new[] { "V-101" }, Codes(Get("nodes/mens-shoes/entries/1/10/Code/true", "MColor_en == \"Red\"")));
        // P-103 has no price.
        Assert.Equal(new[] { "P-100", "P-103" }, Codes(Get("nodes/mens-shoes/entries/1/10/Code/true", "Type == \"Product\"")));
        Assert.Equal(HttpStatusCode.NotFound, Send("nisapi/1.0/commerce/nodes/nope/entries/1/10/Code/true").StatusCode);
    }

    [Fact]
    public void NodeProductsAreItsActiveTopLevelProducts() {
        // With a false flag the sort is descending by code, so P-103 comes before P-100.
        Assert.Equal(new[] { "P-103", "P-100" }, Codes(Get("nodes/mens-shoes/products/1/10/Code/false")));
        // P-106 must not be among the womens node's products.
        Assert.Empty(Codes(Get("nodes/womens/products/1/10/Code/true")).Where(x => x == "P-106"));
    }

    [Fact]
    public void VariantsAreTheProductsChildren() {
        Assert.Equal(new[] { "V-101", "V-102" }, Codes(Get("nodes/P-100/variants/Code/true")));
        // The last path segment flips the sort direction of the children.
        Assert.Equal(new[] { "V-102", "V-101" }, Codes(Get("nodes/P-100/variants/Code/false")));
    }

    [Fact]
    public void NodeSubnodesAreItsChildren() {
        Assert.Equal(new[] { "mens-shoes" }, Get("nodes/mens/subnodes").Select(x => (string)x["ID"]));
        Assert.Equal(HttpStatusCode.NotFound, Send("nisapi/1.0/commerce/nodes/nope/subnodes").StatusCode);
    }

    [Fact]
    public void NodeModelsOfACatalog() {
        var factory = new CustomNodeModelFactory(CatalogContext.MetaDataContext, ServiceLocator.Current.GetInstance<ICatalogSystem>(), ServiceLocator.Current.GetInstance<UrlResolver>());
        // Catalog 1 in en yields the Fashion root nodes with their children filled in.
        var nodes = factory.GetCatalogNodes(1, "en");
        Assert.Equal(new[] { "mens", "womens" }, nodes.Select(x => x.Code));
        Assert.All(nodes, x => Assert.Equal("Fashion", x.Catalog));
        Assert.Equal("FashionNode", nodes[0].MetaClass);
        var child = nodes[0].Children.Single();
        Assert.Equal("/episerverapi/commerce/nodes/mens-shoes", child.Href);
        // The Image property is an absolute asset URL ending in /thumbnail.
        Assert.Equal("http://127.0.0.1:8080/global-assets/blue-shoe.jpg/thumbnail", child.Properties.Single(x => x.Name == "Image").Value);
    }
}
