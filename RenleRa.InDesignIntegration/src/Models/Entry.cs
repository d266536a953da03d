/*
 * The entry model that the routes answer as JSON: an entry's scalar details, its variation
 * properties, SEO records, meta field values per language, and resource links to nodes, assets,
 * associations, stock and prices. Collections left unset by the factory stay null.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Framework.Models.Services
{
    public class Entry
    {
        public string ID { get; set; }
        public Guid ApplicationId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string EntryType { get; set; }
        public string Catalog { get; set; }
        public string MetaClass { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsActive { get; set; }
        public string InventoryStatus { get; set; }
        public string ProductLinkURL { get; set; }
        public int CountChildCatalogEntries { get; set; }
        public VariationProperties Variation { get; set; }
        public List<SeoInfo> SeoInformation { get; set; }
        public List<MetaFieldProperty> MetaFields { get; set; }
        public List<ResourceLink> Nodes { get; set; }
        public List<ResourceLink> Assets { get; set; }
        public List<ResourceLink> Associations { get; set; }
        public List<ResourceLink> WarehouseInventories { get; set; }
        public List<ResourceLink> Prices { get; set; }
    }

    /// <summary>
    /// One page of entries with the count of all matches and the number of pages.
    /// </summary>
    public class Entries
    {
        public List<Entry> EntryResults { get; set; }
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
    }

    public class VariationProperties
    {
        public decimal MinQuantity { get; set; }
        public decimal MaxQuantity { get; set; }
        public string TaxCategory { get; set; }
        public int Weight { get; set; }
    }

    public class SeoInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Keywords { get; set; }
        public string LanguageCode { get; set; }
        public string Uri { get; set; }
        public string UriSegment { get; set; }
    }

    public class MetaFieldProperty
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public List<MetaFieldData> Data { get; set; }
    }

    public class MetaFieldData
    {
        public string Language { get; set; }
        public string Value { get; set; }
    }
}
