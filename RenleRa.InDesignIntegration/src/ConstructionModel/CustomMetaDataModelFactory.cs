/*
 * Converts catalog metadata and assets into export values shared by the catalog model factories.
 * GetValues walks a per-language map of meta objects and turns one field into language-tagged
 * MetaFieldData entries. Along the way it replaces values that route to CMS content with that
 * content's name. GetProperties builds the Code and Image pairs for a node or an entry.
 * GetVirtualPath turns an asset's permanent-link key into an absolute URL, optionally the
 * thumbnail URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using EPiServer;
using EPiServer.Core;
using EPiServer.Logging;
using EPiServer.ServiceLocation;
using EPiServer.Web;
using Mediachase.Commerce;
using Mediachase.Commerce.Catalog;
using Mediachase.Commerce.Catalog.Managers;
using Mediachase.Commerce.Catalog.Objects;
using Mediachase.Commerce.Storage;
using Mediachase.MetaDataPlus;
using EPiServer.Web.Routing;
using Mediachase.MetaDataPlus.Configurator;
using PELSALIA.Framework.Models.Services;
using PELSALIAJoinCMS.Core.Extensions;
using Entry = Mediachase.Commerce.Catalog.Objects.Entry;


namespace RenleRa.InDesignIntegration.ConstructionModel
{
    /// <summary>
    /// This class is for creating the meta data model i.e variations, products, categories
    /// </summary>
    public class CustomMetaDataModelFactory
    {
        /// <summary>
        /// Injected resolver used to build asset URLs; the content routing in GetValues goes
        /// through UrlResolver.Current instead.
        /// </summary>
        protected readonly UrlResolver _urlResolver;
        public CustomMetaDataModelFactory(UrlResolver urlResolver)
        {
            _urlResolver = urlResolver;
        }

        /// <summary>
        /// Gets the values for the meta fields associated to the Category, Prouct, Variation or Node
        /// </summary>
        protected List<MetaFieldData> GetValues(MetaField metaField, Dictionary<string, MetaObject> metaObjects)
        {

            List<MetaFieldData> result = new List<MetaFieldData>();
            // Entries are appended in the dictionary's key order, so all entries for one language
            // stay contiguous in the result.
            foreach (string language in metaObjects.Keys)
            {
                MetaObject metaObject = metaObjects[language];
                // A language without a meta object yields no entries; the other languages still
                // yield theirs.
                if (metaObject == null)
                {
                    continue;
                }
                Hashtable metaObjectValues = metaObject.GetValues();

                object value = MetaHelper.GetMetaFieldValue(metaField, metaObjectValues[metaField.Name]);
                // A value whose text forms a non-empty URL that routes to content with a valid
                // link is replaced by that content's name, so a field holding a page or media link
                // exports a readable name instead of the link.
                if (value != null)
                {
                    UrlBuilder builder = new UrlBuilder(value.ToString());
                    if (builder != null && !builder.IsEmpty)
                    {
                        IContent content = UrlResolver.Current.Route(builder);
                        if (content != null && !ContentReference.IsNullOrEmpty(content.ContentLink))
                        {
                            value = content.Name;
                        }
                    }
                }
                // Data types not listed in any case add nothing for that language.
                switch (metaField.DataType)
                {
                    case MetaDataType.BigInt:
                    case MetaDataType.Bit:
                    case MetaDataType.Char:
                    case MetaDataType.DateTime:
                    case MetaDataType.Decimal:
                    case MetaDataType.Float:
                    case MetaDataType.Int:
                    case MetaDataType.Money:
                    case MetaDataType.NChar:
                    case MetaDataType.NText:
                    case MetaDataType.NVarChar:
                    case MetaDataType.Real:
                    case MetaDataType.UniqueIdentifier:
                    case MetaDataType.SmallDateTime:
                    case MetaDataType.SmallInt:
                    case MetaDataType.SmallMoney:
                    case MetaDataType.Text:
                    case MetaDataType.Timestamp:
                    case MetaDataType.TinyInt:
                    case MetaDataType.VarChar:
                    case MetaDataType.Variant:
                    case MetaDataType.Numeric:
                    case MetaDataType.Sysname:
                    case MetaDataType.Integer:
                    case MetaDataType.Boolean:
                    case MetaDataType.Date:
                    case MetaDataType.Email:
                    case MetaDataType.URL:
                    case MetaDataType.ShortString:
                    case MetaDataType.LongString:
                    case MetaDataType.LongHtmlString:
                    case MetaDataType.DictionarySingleValue:
                    case MetaDataType.EnumSingleValue:
                        // Scalar types yield exactly one entry per language: null becomes an empty
                        // string, and anything else is converted to text and passed through
                        // RemoveHtmlTags.
                        result.Add(new MetaFieldData
                        {
                            Language = language,
                            Value = value == null ? String.Empty : value.ToString().RemoveHtmlTags()
                        });
                        break;
                    case MetaDataType.DictionaryMultiValue:
                    case MetaDataType.EnumMultiValue:
                        // Multi-value fields yield one entry per selected string, with no HTML
                        // stripping, so the count for a language equals the array length (none
                        // when no value is set).
                        result.AddRange(((string[])value ?? new string[0]).Select(x => new MetaFieldData { Language = language, Value = x }).ToList());
                        break;
                    case MetaDataType.StringDictionary:
                        MetaStringDictionary metaStringDictionary = value as MetaStringDictionary;
                        if (metaStringDictionary != null)
                        {
                            // An empty dictionary still yields one empty entry for the language;
                            // continue then moves straight on to the next language.
                            if (metaStringDictionary.Count == 0)
                            {
                                result.Add(new MetaFieldData { Language = language, Value = string.Empty });
                                continue;
                            }

                            // Each dictionary key yields one entry whose value is prefixed with
                            // the language, e.g. language en and stored value Red give en;Red.
                            result.AddRange(metaStringDictionary.Keys.OfType<string>().Select(x => new MetaFieldData
                            {
                                Language = language,
                                Value = string.Format("{0};{1}", language, metaStringDictionary[x])
                            }).ToList());
                        }

                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the URL for assets connected to the category, product, variation or node
        /// </summary>

        protected string GetVirtualPath(string assetKey, bool thumbnail)
        {
            // assetKey must parse as a Guid, or the Guid constructor throws. For a thumbnail, the
            // resolved URL gets a trailing slash and thumbnail appended before it is made
            // absolute, e.g. /globalassets/shoe.jpg becomes /globalassets/shoe.jpg/thumbnail.
            return thumbnail ? UriSupport.AbsoluteUrlBySettings(VirtualPathUtility.AppendTrailingSlash(_urlResolver.GetUrl(PermanentLinkUtility.FindContentReference(new Guid(assetKey)))) + "thumbnail") : UriSupport.AbsoluteUrlBySettings(_urlResolver.GetUrl(PermanentLinkUtility.FindContentReference(new Guid(assetKey))));
        }

        /// <summary>
        /// Gets the name/value association for a Node
        /// </summary>
        protected List<NameValue> GetProperties(CatalogNode node)
        {
            var props = new List<NameValue>
            {
                new NameValue
                {
                    Name="Code",Value = node.ID
                }
            };

            // Only the first asset is exported, as a thumbnail URL; a node without assets gets
            // just the Code pair.
            if (node.Assets != null && node.Assets.Length > 0)
            {
                props.Add(new NameValue
                {
                    Name = "Image",
                    Value = GetVirtualPath(node.Assets[0].AssetKey, true)
                });
            }

            return props;
        }

        /// <summary>
        /// Builds the same Code and optional thumbnail Image pairs as the node overload, taken from
        /// a catalog entry.
        /// </summary>
        protected List<NameValue> GetProperties(Entry entry)
        {
            var props = new List<NameValue>
            {
                new NameValue
                {
                    Name="Code",Value = entry.ID
                }
            };

            if (entry.Assets != null && entry.Assets.Length > 0)
            {
                props.Add(new NameValue
                {
                    Name = "Image",
                    Value = GetVirtualPath(entry.Assets[0].AssetKey, true)
                });
            }

            return props;
        }
    }
}
