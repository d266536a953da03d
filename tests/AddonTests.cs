/*
 * Each test builds catalogue entries in memory and runs them through the add-on's code, except the
 * printing-channel test, which reads meta class 1 from the commerce database. Filter hands the
 * entries and an expression to ExpressionUtil.FilterEntry and keeps only the codes, in result
 * order. The printing-channel test changes the shared AppConfig flag and sets it back to true in a
 * finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Mediachase.Commerce.Catalog;
using Mediachase.MetaDataPlus.Configurator;
using PELSALIA.Framework.Models.Services;
using PELSALIA.Framework.Utils;
using PELSALIAJoinCMS.Core.Attributes;
using PELSALIAJoinCMS.Core.Configuration;
using RenleRa.InDesignIntegration.Expression;
using RenleRa.InDesignIntegration.Extensions;
using Xunit;

public class AddonTests : Host {
    [Fact]
    public void ExpressionHeaderIsDecodedFromUtf32CodePoints() {
        Assert.Equal("MColor_sv == \"Röd\" && Name != \"\U0001F600\"", NamingUtils.UTF32ToString(Encode("MColor_sv == \"Röd\" && Name != \"") + "0001F600" + Encode("\"")));
        Assert.Equal("", NamingUtils.UTF32ToString(""));
    }

    /// <summary>
    /// Each color is a "language:value" text split at the colon, so "sv:Röd" gives Language sv and
    /// Value Röd. With a price, the entry gets one US "All customers" price link whose
    /// DiscountPrice is empty. Entry("C") has neither prices nor colors.
    /// </summary>
    private static Entry Entry(string code, string price = null, params string[] colors) {
        var entry = new Entry { Code = code, Name = code, EntryType = "Variation", Prices = new List<ResourceLink>() };
        entry.MetaFields = new List<MetaFieldProperty> { new MetaFieldProperty { Name = "Color", Data = colors.Select(x => new MetaFieldData { Language = x.Split(':')[0], Value = x.Split(':')[1] }).ToList() } };
        if (price != null) {
            entry.Prices.Add(new ResourceLink { Properties = new List<NameValue> {
                new NameValue { Name = "MarketId", Value = "US" }, new NameValue { Name = "PriceType", Value = "All customers" },
                new NameValue { Name = "Price", Value = price }, new NameValue { Name = "DiscountPrice", Value = "" } } });
        }
        return entry;
    }

    private static string[] Filter(string expression, int startPage, int pageSize, out int total, params Entry[] entries) {
        return new ExpressionUtil().FilterEntry(entries.ToList(), expression, startPage, pageSize, out total).Select(x => x.Code).ToArray();
    }

    [Fact]
    public void FilterKeepsMatchesOfCodePriceAndMetaFieldsInEachLanguage() {
        int total;
        var entries = new[] { Entry("A", "100", "en:Red", "en:Blue", "sv:Röd"), Entry("B", "50", "en:Green", "sv:Grön"), Entry("C") };
        Assert.Equal(new[] { "B" }, Filter("Code == \"B\"", 1, 10, out total, entries));
        Assert.Empty(Filter("Code == \"X\"", 1, 10, out total, entries));
        // A (100) passes the bound and B (50) fails it, and A's empty DiscountPrice must compare
        // equal to 0 for A to match.
        Assert.Equal(new[] { "A" }, Filter("PUS_Allcustomers > 60 && DPUS_Allcustomers == 0", 1, 10, out total, entries));
        // B briefly shares A's price link as its second price, so both match 100; RemoveAt(1)
        // takes that link off B again.
        entries[1].Prices.Add(entries[0].Prices[0]);
        Assert.Equal(new[] { "A", "B" }, Filter("PUS_Allcustomers == 100", 1, 10, out total, entries));
        entries[1].Prices.RemoveAt(1);
        var culture = Thread.CurrentThread.CurrentCulture;
        try {
            // Prices are written in the invariant culture, whatever the server's.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(new[] { "C" }, Filter("PUS_Allcustomers < 100", 1, 10, out total, Entry("C", "99.95")));
        } finally {
            // Restoring the culture in finally keeps de-DE from leaking into the remaining
            // assertions and other tests.
            Thread.CurrentThread.CurrentCulture = culture;
        }
        // A's English values Red and Blue are matched as the single text "Blue, Red", while its
        // one Swedish value is matched on its own.
        Assert.Equal(new[] { "A" }, Filter("MColor_en == \"Blue, Red\" && MColor_sv == \"Röd\"", 1, 10, out total, entries));
        Assert.Equal(new[] { "B" }, Filter("MColor_sv.StartsWith(\"Gr\")", 1, 10, out total, entries));
        // An expression that does not parse gives no entries and sets total to 0.
        Assert.Empty(Filter("Code +", 1, 10, out total, entries));
        Assert.Equal(0, total);
        // An empty expression with page 2 of size 1 still returns all three entries, so neither
        // filtering nor paging takes place.
        Assert.Equal(3, Filter("", 2, 1, out total, entries).Length);
    }

    [Fact]
    public void FilterPagesTheMatches() {
        int total;
        var entries = Enumerable.Range(1, 5).Select(x => Entry("E" + x)).ToArray();
        // startPage counts from 1: with 5 matches and 2 per page, page 3 holds only the fifth, and
        // page 4 begins past the end. Total stays 5 in both cases because it counts the matches,
        // not the page.
        Assert.Equal(new[] { "E5" }, Filter("Type == \"Variation\"", 3, 2, out total, entries));
        Assert.Equal(5, total);
        Assert.Empty(Filter("Type == \"Variation\"", 4, 2, out total, entries));
        Assert.Equal(5, total);
    }

    [Fact]
    public void PrintingChannelDecidesWhichFieldsArePrinted() {
        // Meta class 1 in the commerce database must own fields named Brand and InternalNote, or
        // Single throws.
        var fields = MetaClass.Load(CatalogContext.MetaDataContext, 1).MetaFields;
        var brand = fields.Single(x => x.Name == "Brand");
        var note = fields.Single(x => x.Name == "InternalNote");
        PrintingPropertyAttribute attribute;
        try {
            AppConfig.Instance.EnablePrintingChannel = false;
            // With the channel off, InternalNote still counts as a printing property, but no
            // attribute comes back.
            Assert.True(note.IsPrintingChannelProperty(out attribute));
            Assert.Null(attribute);

            AppConfig.Instance.EnablePrintingChannel = true;
            Assert.True(brand.IsPrintingChannelProperty(out attribute));
            Assert.NotNull(attribute);
            Assert.False(note.IsPrintingChannelProperty(out attribute));
        } finally {
            // This sets the flag to true rather than to its earlier value, so later tests see the
            // channel enabled.
            AppConfig.Instance.EnablePrintingChannel = true;
        }
    }
}
