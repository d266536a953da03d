/*
 * Builds a print-workflow entry model from a Commerce catalog entry. CreateEntryModel fills the
 * scalar details, variation properties and an absolute shop URL, then calls InitializeCollections.
 * That method adds SEO data, per-language meta field values for the entry and its first parent,
 * nodes, image assets with derived media URLs, associations and warehouse stock. It finishes with
 * one price per enabled market, each with its lowest promotion price. The parent lookup goes
 * through a stored procedure, and the asset URLs come from blob paths via CalculateReturnedPath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using EPiServer.Commerce.Catalog.ContentTypes;
using EPiServer.Commerce.Catalog.Linking;
using EPiServer.Commerce.Marketing;
using EPiServer.Core;
using EPiServer.Framework.Blobs;
using EPiServer.Global;
using EPiServer.ServiceLocation;
using EPiServer.Web;
using EPiServer.Web.Routing;
using Mediachase.Commerce;
using Mediachase.Commerce.Catalog;
using Mediachase.Commerce.Catalog.Data;
using Mediachase.Commerce.Catalog.Dto;
using Mediachase.Commerce.Catalog.Managers;
using Mediachase.Commerce.Catalog.Objects;
using Mediachase.Commerce.Pricing;
using PELSALIA.Framework.Models.Services;
using PELSALIA.Framework.Utils;
using PELSALIAJoinCMS.Core.Attributes;
using PELSALIAJoinCMS.Core.Configuration;
using PELSALIAJoinCMS.InDesignIntegration.Repositories;
using RenleRa.InDesignIntegration.Extensions;
using Mediachase.Commerce.Pricing.CustomerPricing;
using EPiServer;
using EPiServer.Commerce.Order;
using Mediachase.Data;
using Mediachase.MetaDataPlus;
using Mediachase.MetaDataPlus.Configurator;
using Mediachase.Data.Provider;
using System.Drawing;
using EPiServer.Commerce;
using Entry = PELSALIA.Framework.Models.Services.Entry;

namespace RenleRa.InDesignIntegration.ConstructionModel
{
    /// <summary>
    /// Factory whose public entry point is CreateEntryModel; the meta field value formatting comes
    /// from the base class.
    /// </summary>
    public class CustomEntryModelFactory : CustomMetaDataModelFactory
    {
        private readonly MetaDataContext _metaDataContext;
        private readonly IPriceDetailService _priceDetailService;
        private readonly ReferenceConverter _referenceConverter;
        private readonly ICatalogSystem _catalogSystem;
        /// <summary>
        /// Tax categories are read once, in the constructor, so a factory instance keeps returning
        /// the category names it saw when it was built.
        /// </summary>
        private readonly CatalogTaxDto _taxCategories;

        /// <summary>
        /// These static Injected fields are resolved lazily through the service locator and shared
        /// by every instance; they are used only for the discount lookup.
        /// </summary>
        private static Injected<ILineItemCalculator> _lineItemCalculator;
        private static Injected<IPromotionEngine> _promotionEngine;

        public CustomEntryModelFactory(
            ICatalogSystem catalogSystem, 
            MetaDataContext metaDataContext, 
            IPriceDetailService priceDetailService, 
            ReferenceConverter referenceConverter,
            UrlResolver urlResolver) : base(urlResolver)
        {
            _catalogSystem = catalogSystem;
            _metaDataContext = metaDataContext;
            _priceDetailService = priceDetailService;
            _referenceConverter = referenceConverter;
            // Tax category lookups in CreateEntryModel use this table instead of querying the tax
            // manager for each entry.
            _taxCategories = CatalogTaxManager.GetTaxCategories();
        }

        public Entry CreateEntryModel(Mediachase.Commerce.Catalog.Objects.Entry entry, string language)
        {
            // Scalar fields are filled here; collections, meta fields and prices are added
            // afterwards by InitializeCollections.
            var model = new Entry();

            var catalog = _catalogSystem.GetCatalogDto(entry.CatalogId);
            // The catalog name comes from the first catalog row; if the DTO is null or has no
            // rows, Catalog stays unset.
            if (catalog != null && catalog.Catalog.Count > 0)
            {
                model.Catalog = catalog.Catalog.First().Name;
            }
            var metaClass = MetaClass.Load(_metaDataContext, entry.MetaClassId);
            if (metaClass != null)
            {
                model.MetaClass = metaClass.Name;
            }

            // Only entries of type "Variation" get VariationProperties; products and other types
            // leave model.Variation null.
            if (entry.EntryType.Equals("Variation"))
            {
                // A tax category id with no match in the cached table gives an empty category name
                // instead of null.
                var taxCategory = _taxCategories.TaxCategory.FirstOrDefault(x => x.TaxCategoryId == entry.ItemAttributes.TaxCategory);
                var variationProperties = new VariationProperties()
                {
                    MinQuantity = entry.ItemAttributes.MinQuantity,
                    MaxQuantity = entry.ItemAttributes.MaxQuantity,
                    TaxCategory = taxCategory == null ? "" : taxCategory.Name,
                };

                var weight = entry.ItemAttributes.Weight;
                // The weight is taken from the Value part and rounded to an int, and only when
                // Value is non-empty; otherwise it is 0. Units names the unit, such as kgs.
                variationProperties.Weight = !String.IsNullOrEmpty(weight.Value) ? Convert.ToInt32(Convert.ToDecimal(weight.Value, CultureInfo.InvariantCulture)) : 0;

                model.Variation = variationProperties;
            }

            model.ID = entry.CatalogEntryId.ToString();
            model.ApplicationId = entry.ApplicationId;
            // Code carries the entry's string ID, and the content link lookups below resolve
            // content from it.
            model.Code = entry.ID;
            model.EndDate = entry.EndDate;
            model.IsActive = entry.IsActive;
            model.InventoryStatus = entry.InventoryStatus.ToString();
            model.EntryType = entry.EntryType;
            model.Name = entry.Name;
            model.StartDate = entry.StartDate;

            // The catalog entry is resolved to CMS content so that a routed URL can be built for
            // the shop link.
            var contentlink = ServiceLocator.Current.GetInstance<ReferenceConverter>().GetContentLink(model.Code);
            var contentRepository = ServiceLocator.Current.GetInstance<IContentRepository>();

            if (entry.EntryType.Equals("Variation"))
            {
                var variationContent = contentRepository.Get<VariationContent>(contentlink);
                var linksRepo = ServiceLocator.Current.GetInstance<ILinksRepository>();
                // A variation links to its first parent product, so the shop URL points to the
                // product page rather than the variation itself; one with no parent links to itself.
                var mainProductLink = variationContent.GetParentProducts(linksRepo).FirstOrDefault() ?? contentlink;
                var urlBuilder = new UrlBuilder(UrlResolver.Current.GetUrl(mainProductLink));
                // The internal URL is rewritten to its external, friendly form and then made
                // absolute with the site's URL settings before it is stored.
                UrlRewriteProvider.ConvertToExternal(urlBuilder, null, Encoding.UTF8);
                model.ProductLinkURL = UriSupport.AbsoluteUrlBySettings(urlBuilder.ToString());
            }
            else
            {
                // Every non-variation entry (product, package or bundle) is loaded as its common
                // entry content base, which is all the link below needs.
                var productContent = contentRepository.Get<EntryContentBase>(contentlink);

                var urlBuilder = new UrlBuilder(UrlResolver.Current.GetUrl(productContent.ContentLink));
                UrlRewriteProvider.ConvertToExternal(urlBuilder, null, Encoding.UTF8);
                model.ProductLinkURL = UriSupport.AbsoluteUrlBySettings(urlBuilder.ToString());
            }
            
            // Collections must be filled after Code is set, because the asset and price steps
            // resolve content from model.Code and entry.ID.
            InitializeCollections(model, entry, language, metaClass, catalog);

            return model;
        }


        /// <summary>
        /// Fills the collection properties of the model. The price step comes last because it
        /// returns early when no enabled market has a price, and that return skips nothing else.
        /// </summary>
        private void InitializeCollections(Entry model, Mediachase.Commerce.Catalog.Objects.Entry entry, string language, MetaClass metaClass, CatalogDto catalog)
        {
            // SEO info is copied one-to-one, once per language record; with no records,
            // SeoInformation is left unset.
            if (entry.SeoInfo != null && entry.SeoInfo.Length > 0)
            {
                model.SeoInformation = entry.SeoInfo.Select(x => new SeoInfo()
                {
                    Title = x.Title,
                    Description = x.Description,
                    Keywords = x.Keywords,
                    LanguageCode = x.LanguageCode,
                    Uri = x.Uri,
                    UriSegment = x.UriSegment
                }).ToList();
            }

            if (metaClass != null)
            {
                //meta fields of product
                var metaDataContext = _metaDataContext.Clone();
                // Turning off thread culture makes MetaObject.Load use the Language set explicitly
                // below.
                metaDataContext.UseCurrentThreadCulture = false;
                // Values are kept per language, with case-insensitive keys, so GetValues can emit
                // one value per language code.
                var metaObjects = new Dictionary<string, MetaObject>(StringComparer.OrdinalIgnoreCase);

                List<string> metaLanguages;
                // A given language loads just that language. Otherwise every language configured
                // on the entry's catalog is loaded.
                if (!string.IsNullOrEmpty(language))
                {
                    metaLanguages = new List<string> { language };
                }
                else
                {
                    metaLanguages = catalog.CatalogLanguage.Select(x => x.LanguageCode).ToList();
                }

                foreach (var metaLanguage in metaLanguages)
                {
                    metaDataContext.Language = metaLanguage;
                    var metaObject = MetaObject.Load(metaDataContext, entry.CatalogEntryId, metaClass.Name);
                    // Dictionary.Add throws on a repeated key, so a language code listed twice
                    // (even with different casing) would fail here.
                    metaObjects.Add(metaLanguage, metaObject);
                }

                model.MetaFields = metaClass.MetaFields.Where(x =>
                {
                    PrintingPropertyAttribute printingAttribute;
                    // Only user-defined fields flagged for the printing channel are exported, and
                    // the market exclusion field is always left out.
                    return x.IsUser && !x.Name.Equals("_ExcludedCatalogEntryMarkets") && x.IsPrintingChannelProperty(out printingAttribute);
                }).Select(x => new MetaFieldProperty()
                {
                    Name = x.Name,
                    Type = x.DataType.ToString(),
                    Data = GetValues(x, metaObjects)
                }).ToList();


                //meta fields of parent product
                var metaObjectsParentCatalogEntry = new Dictionary<string, MetaObject>(StringComparer.OrdinalIgnoreCase);
                // The first parent is found through the relation table. An id of 0 (no parent) is
                // expected to produce no usable entry, which the next check guards.
                var parentEntry = _catalogSystem.GetCatalogEntry(FindFirstParentEntryId(entry.ApplicationId, entry.CatalogEntryId));
                if (parentEntry != null && parentEntry.CatalogEntryId > 0)
                {
                    var parentMetaClass = MetaClass.Load(_metaDataContext, parentEntry.MetaClassId);
                    var parentMetaFields = parentMetaClass.MetaFields.ToList();
                    foreach (var parentMetaField in parentMetaFields)
                    {
                        PrintingPropertyAttribute parentPrintingAttribute;
                        // Parent fields already on the entry's own meta class are skipped, so an
                        // entry value is never duplicated by the parent's; the IsUser filter is
                        // not applied here.
                        if (!metaClass.MetaFields.Contains(parentMetaField) && parentMetaField.IsPrintingChannelProperty(out parentPrintingAttribute))
                        {
                            // Parent meta objects are loaded lazily, at most once, and only when
                            // at least one parent field qualifies, using the same languages as the
                            // entry.
                            if (metaObjectsParentCatalogEntry.Count() == 0)
                            {
                                var parentMetaDataContext = _metaDataContext.Clone();
                                parentMetaDataContext.UseCurrentThreadCulture = false;
                                foreach (var metaLanguage in metaLanguages)
                                {

                                    parentMetaDataContext.Language = metaLanguage;
                                    var metaObject = MetaObject.Load(parentMetaDataContext, parentEntry.CatalogEntryId, parentMetaClass.Name);
                                    metaObjectsParentCatalogEntry.Add(metaLanguage, metaObject);
                                }
                            }

                            model.MetaFields.Add(new MetaFieldProperty()
                            {
                                Name = parentMetaField.Name,
                                Type = parentMetaField.DataType.ToString(),
                                Data = GetValues(parentMetaField, metaObjectsParentCatalogEntry)
                            });
                        }
                    }
                }
            }

            var childEntries = entry.Entries;
            if (childEntries.Entry != null && childEntries.Entry.Length > 0)
            {
                // CountChildCatalogEntries is set only when there are children; otherwise it keeps
                // its default.
                model.CountChildCatalogEntries = childEntries.Entry.Length;
            }

            if (entry.Nodes != null && entry.Nodes.CatalogNode != null && entry.Nodes.CatalogNode.Length > 0)
            {
                // Each catalog node becomes a link to the commerce API node path, with extra
                // properties built by GetProperties.
                model.Nodes = entry.Nodes.CatalogNode.Select(x => new ResourceLink()
                {
                    Title = x.Name,
                    Href = "/episerverapi/commerce/nodes/" + x.ID,
                    Type = "CatalogNode",
                    Properties = GetProperties(x)
                }).ToList();
            }

            if (entry.Assets != null && entry.Assets.Length > 0)
            {
                // Assets are ordered by SortOrder before mapping, so the output order follows the
                // catalog's asset ordering.
                model.Assets = entry.Assets.OrderBy(x => x.SortOrder).Select(x =>
                {
                    // AssetKey must parse as a GUID; the Guid constructor throws a FormatException
                    // otherwise. A key that resolves to no content gives null, and the Where below
                    // drops it.
                    var reference = PermanentLinkUtility.FindContentReference(new Guid(x.AssetKey));
                    if (reference != null && reference.ID > 0)
                    {
                        var repository = ServiceLocator.Current.GetInstance<IContentRepository>();
                        var mediaData = repository.Get<MediaData>(reference) as ImageData;

                        string originalUrl = "";
                        string previewUrl = "";
                        string thumbnailUrl = "";
                        // Media that is not ImageData keeps empty URL strings but is still listed
                        // as an asset.
                        if (mediaData != null)
                        {
                            // All three URLs are derived from the blob's storage path, e.g. blob
                            // path /a/b/c/x.jpg with image name photo.png gives thumbnail
                            // /media/a/b/c/Thumbnail_photo.png.
                            thumbnailUrl = MakeThumbnailUrl(mediaData);
                            previewUrl = MakePreviewUrl(mediaData);
                            originalUrl = MakeOriginalUrl(mediaData);
                        }

                        IInDesignContentRepository inDesignContentRepository = ServiceLocator.Current.GetInstance<IInDesignContentRepository>();

                        var resourceLink = new ResourceLink
                        {
                            Title = originalUrl,
                            Href = string.Format("/episerverapi/commerce/entries/{0}/assets/{1}/{2}", entry.ID, x.AssetKey, x.AssetType),
                            Type = "Asset",
                            ThumbnailUrl = thumbnailUrl
                        };

                        var assetType = "GenericFile";
                        // AssetType is matched case-insensitively by substring; anything not
                        // containing "imagefile" is reported as GenericFile.
                        if (x.AssetType.ToLower().Contains("imagefile"))
                        {
                            assetType = "ImageFile";
                        }

                        resourceLink.Properties = new List<NameValue>();
                        resourceLink.Properties.Add(new NameValue { Name = "GroupName", Value = x.GroupName });
                        resourceLink.Properties.Add(new NameValue { Name = "AssetType", Value = assetType });
                        resourceLink.Properties.Add(new NameValue { Name = "SortOrder", Value = x.SortOrder.ToString(CultureInfo.InvariantCulture) });
                        // ContentRef combines the current site id with the content reference, so
                        // the reference can be resolved back to this site.
                        resourceLink.Properties.Add(new NameValue { Name = "ContentRef", Value = NamingUtils.CombineContentIdWithCurrentSiteId(inDesignContentRepository.GetCurrentSiteId(), reference.ToString()) });
                        resourceLink.Properties.Add(new NameValue { Name = "PreviewUrl", Value = previewUrl });

                        return resourceLink;
                    }
                    else
                    {
                        return null;
                    }

                }).Where(x => x != null).ToList();
            }

            if (entry.Associations != null && entry.Associations.Length > 0)
            {
                model.Associations = entry.Associations.Select(x => new ResourceLink()
                {
                    Title = x.Name,
                    Href = string.Format("/episerverapi/commerce/entries/{0}/associations/{1}", entry.ID, x.Name),
                    Type = "Association"
                }).ToList();
            }

            if (entry.InventoryRecords != null && entry.InventoryRecords.Count > 0)
            {
                model.WarehouseInventories = entry.InventoryRecords.Select(x => new ResourceLink()
                    {
                        Title = string.Format("{0} - {1}", x.WarehouseCode, x.AdditionalQuantity.ToString("f0")),
                        Href = string.Format("/episerverapi/commerce/entries/{0}/inventories/{1}", x.CatalogEntryCode, x.WarehouseCode),
                        Type = "WarehouseInventory"
                    }).ToList();
            }

            // All prices valid now (UTC) for the entry are fetched in one call with
            // MarketId.Empty, then narrowed per market below.
            var prices = ServiceLocator.Current.GetInstance<IPriceService>().GetPrices(MarketId.Empty, DateTime.Now.ToUniversalTime(), new CatalogKey(entry), new PriceFilter()).ToArray();

            var marketService = EPiServer.ServiceLocation.ServiceLocator.Current.GetInstance<Mediachase.Commerce.Markets.IMarketService>();
            var markets = marketService.GetAllMarkets();

            var filteredPrices = new List<IPriceValue>();
            //loop through markets instead: https://world.episerver.com/documentation/Items/Knowledge-Base/How-can-I-get-offer-prices-based-on-customers-current-markets-using-.NET/
            foreach(var market in markets)
            {
                // Disabled markets are skipped, so their prices never reach the model.
                if (market.IsEnabled)
                {
                    foreach(var price in prices)
                    {
                        if (!market.MarketId.Equals(price.MarketId))
                            continue;

                        filteredPrices.Add(price);
                        // The break stops at the first matching price, so each enabled market
                        // gives at most one price.
                        break;
                    }
                }
            }

            if (filteredPrices == null || !filteredPrices.Any())
            {
                // Returning here leaves Prices unset when no enabled market has a price.
                return;
            }

            model.Prices = filteredPrices.Select(x =>
            {
                var result = new ResourceLink() { Title = x.UnitPrice.ToString(), Type = "Price" };

                // Valid dates are formatted with Json.NET's default DateFormatString, so they
                // match dates in the serialized model.
                var dateFormatString = Newtonsoft.Json.JsonSerializer.CreateDefault().DateFormatString;
                var priceDefinitions = PriceTypeConfiguration.Instance.PriceTypeDefinitions;
                // Price type ids missing from the configured definitions are labeled
                // "UnknowPriceType".
                var priceType = priceDefinitions.ContainsKey(x.CustomerPricing.PriceTypeId) ? priceDefinitions[x.CustomerPricing.PriceTypeId].Description : "UnknowPriceType";

                var contentReference = _referenceConverter.GetContentLink(model.Code);
                // Discounts are evaluated per price, for that price's market and currency, so the
                // same entry can get different discounts in different markets.
                var discountedEntries = _promotionEngine.Service.GetDiscountPrices(
                    new[] { contentReference }, marketService.GetMarket(x.MarketId), x.UnitPrice.Currency, _referenceConverter, _lineItemCalculator.Service);
                Money discountedPrice = x.UnitPrice;
                // Among all discount prices returned, the lowest one is taken as the best
                // discount; with none, the unit price is kept.
                var discountPrice = discountedEntries.SelectMany(discounted => discounted.DiscountPrices).OrderBy(discount => discount.Price).FirstOrDefault();
                if (discountPrice != null)
                {
                    discountedPrice = discountPrice.Price;
                }
                result.Properties = new List<NameValue>
                {
                    new NameValue { Name = "MarketId", Value = x.MarketId.Value },
                    new NameValue { Name = "PriceType",Value =  priceType},
                    new NameValue { Name = "Price", Value = x.UnitPrice.Amount.ToString(CultureInfo.InvariantCulture)},
                    new NameValue { Name = "DiscountPrice", Value = discountedPrice == x.UnitPrice ? string.Empty : discountedPrice.Amount.ToString(CultureInfo.InvariantCulture) },
                    new NameValue { Name = "PriceUnit", Value = x.UnitPrice.Currency.Format.CurrencySymbol},
                    new NameValue { Name = "ValidFrom", Value = x.ValidFrom.ToString(dateFormatString) },
                    new NameValue { Name = "ValidUntil", Value = x.ValidUntil.HasValue ? x.ValidUntil.Value.ToString(dateFormatString) : string.Empty }
                };

                return result;
            }).ToList();    
        }

        /// <summary>
        /// Runs the stored procedure ecf_CatalogRelationByChildEntryId and returns the
        /// ParentEntryId of the first row in the second result table, or 0 when there is none.
        /// </summary>
        private int FindFirstParentEntryId(Guid applicationId, int childEntryId)
        {
            var parentEntryId = 0;
            var command = CatalogDataHelper.CreateDataCommand();
            command.CommandText = "ecf_CatalogRelationByChildEntryId";

            var dp = new DataParameters();
            dp.Add(new DataParameter("ApplicationId", applicationId, DataParameterType.Guid));
            dp.Add(new DataParameter("ChildEntryId", childEntryId, DataParameterType.Int32));
            command.Parameters = dp;

            var data = DataService.LoadDataSet(command).DataSet.Tables;
            if (data != null && data.Count > 0)
            {
                // The parent relation is read from the second table of the result set (index 1).
                var table = data[1];
                if (table != null && table.Columns.Count > 0 && table.Rows.Count > 0)
                {
                    //get parent Id
                    parentEntryId = table.Rows[0].Field<int>("ParentEntryId");
                }
            }

            return parentEntryId;
        }

       

        /// <summary>
        /// Builds a preview URL with ?w=&amp;h= query values sized to the configured pixel budget.
        /// It returns an empty string when the content is not an image with binary data.
        /// </summary>
        private string GetPreviewUrlByConfiguredSize(ContentReference contentReference, string strOriginalLink)
        {
            string result = "";

            var repository = ServiceLocator.Current.GetInstance<IContentRepository>();
            var blobFactory = ServiceLocator.Current.GetInstance<IBlobFactory>();
            var mediaData = repository.Get<MediaData>(contentReference) as ImageData;

            if (mediaData != null)
            {
                if (mediaData.BinaryData != null)
                {
                    if (!String.IsNullOrEmpty(AppConfig.Instance.MediaConfiguredSize.ToString()))
                    {
                        long currentMediaSize = 0;
                        int originalWidth = 0;
                        int originalHeight = 0;

                        //Check original Width and Height
                        try
                        {
                            // The image is decoded only to read its dimensions. Any failure leaves
                            // both at 0, which selects the 200x200 fallback below.
                            using (var stream = mediaData.BinaryData.OpenRead())
                            {
                                if (stream != null && stream.Length > 0)
                                {
                                    var image = Image.FromStream(stream, false, false);
                                    originalWidth = image.Width;
                                    originalHeight = image.Height;
                                    image.Dispose();
                                }

                                stream.Close();
                            }
                        }
                        catch
                        {
                        }


                        long configuredSize = AppConfig.Instance.MediaConfiguredSize;
                        if (configuredSize > 0 && originalWidth > 0 && originalHeight > 0)
                        {
                            int newWidth = originalWidth;
                            int newHeight = originalHeight;

                            // The size compared with the configured value is a pixel count, width
                            // times height.
                            currentMediaSize = originalWidth * originalHeight;

                            if (configuredSize < currentMediaSize)
                            {
                                // The square root keeps the aspect ratio while scaling the area to
                                // the budget. For example, 2000x1000 (2,000,000 px) with a budget
                                // of 1,000,000 gives a ratio of about 1.414 and a result of
                                // 1414x707.
                                var resizeRatio = Math.Sqrt((double)currentMediaSize / configuredSize);
                                newWidth = (int)Math.Round(originalWidth / resizeRatio);
                                newHeight = (int)Math.Round(originalHeight / resizeRatio);

                            }

                            // An image already within the budget keeps its original dimensions in
                            // the query.
                            result = strOriginalLink + "?w={0}&h={1}";
                            result = string.Format(result, newWidth, newHeight);

                        }
                        else
                        {
                            result = strOriginalLink + "?w={0}&h={1}";
                            // With no positive budget or unknown dimensions, a fixed 200x200 size
                            // is requested.
                            result = string.Format(result, 200, 200);
                        }
                    }
                }
            }


            return result;
        }

        private string MakeThumbnailUrl(ImageData imageData)
        {
            // The thumbnail is expected to sit next to the original blob with a "Thumbnail_"
            // prefix on the image name.
            var thumbnailPath = string.Format("Thumbnail_{0}", imageData.Name);
            return string.Format("/media{0}",  CalculateReturnedPath(imageData.BinaryData.ID.AbsolutePath, thumbnailPath));
        }

        private string MakePreviewUrl(ImageData imageData)
        {
            // The preview uses the same folder as the blob, with a "Preview_" prefix on the image
            // name.
            var previewPath = string.Format("Preview_{0}", imageData.Name);
            return string.Format("/media{0}",  CalculateReturnedPath(imageData.BinaryData.ID.AbsolutePath, previewPath));
        }

        private string MakeOriginalUrl(ImageData imageData)
        {
            return string.Format("/media{0}",  CalculateReturnedPath(imageData.BinaryData.ID.AbsolutePath, imageData.Name));
        }

        /// <summary>
        /// Drops the last segment of the blob path and appends the given name. For example,
        /// "/a/b/c/x.jpg" with "y.png" gives "/a/b/c/y.png", and a single-segment path gives
        /// "/y.png".
        /// </summary>
        private string CalculateReturnedPath(string segments, string name)
        {
            // RemoveEmptyEntries ignores leading, trailing and doubled slashes, so the result
            // always starts with exactly one slash.
            var values = segments.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string relativePath = "";

            for (int i = 0; i < values.Length - 1; i++)
            {
                relativePath = relativePath + "/" + values[i];
            }

            relativePath = relativePath + "/" + name;
            return relativePath;
        }
    }
}
