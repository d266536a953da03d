/*
 * Stand-in for the commerce host's catalogue objects, DTOs, response groups and tax manager: plain
 * holders filled from the commerce database by CatalogSystem.
 */
namespace Mediachase.Commerce.Catalog.Objects {
	using System;
	using System.Collections.Generic;

	public class Entry {
		public int CatalogEntryId { get; set; }
		/// <summary>The entry's code.</summary>
		public string ID { get; set; }
		public int CatalogId { get; set; }
		public Guid ApplicationId { get; set; }
		public string Name { get; set; }
		/// <summary>Product, Variation, Package or Bundle.</summary>
		public string EntryType { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public bool IsActive { get; set; }
		public int MetaClassId { get; set; }
		public int InventoryStatus { get; set; }
		public ItemAttributes ItemAttributes { get; set; }
		public Seo[] SeoInfo { get; set; }
		/// <summary>The child entries (a product's variations).</summary>
		public Entries Entries { get; set; }
		/// <summary>The nodes the entry sits in.</summary>
		public CatalogNodes Nodes { get; set; }
		public ItemAsset[] Assets { get; set; }
		public Association[] Associations { get; set; }
		public List<InventoryRecord> InventoryRecords { get; set; }
	}

	public class Entries {
		public Entry[] Entry { get; set; } = new Entry[0];
	}

	public class ItemAttributes {
		public int TaxCategory { get; set; }
		public decimal MinQuantity { get; set; }
		public decimal MaxQuantity { get; set; }
		public ItemAttribute Weight { get; set; } = new ItemAttribute();
	}

	/// <summary>A measured attribute: Value is the amount as entered (null when unset), Units the name of its unit.</summary>
	public class ItemAttribute {
		public string Value { get; set; }
		public string Units { get; set; }
	}

	public class Seo {
		public string LanguageCode { get; set; }
		public string Uri { get; set; }
		public string UriSegment { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string Keywords { get; set; }
	}

	public class ItemAsset {
		/// <summary>The ContentGuid of the media.</summary>
		public string AssetKey { get; set; }
		public string AssetType { get; set; }
		public string GroupName { get; set; }
		public int SortOrder { get; set; }
	}

	public class Association {
		public string Name { get; set; }
	}

	public class InventoryRecord {
		public string CatalogEntryCode { get; set; }
		public string WarehouseCode { get; set; }
		public decimal AdditionalQuantity { get; set; }
	}

	public class CatalogNode {
		public int CatalogNodeId { get; set; }
		public int CatalogId { get; set; }
		/// <summary>The node's code.</summary>
		public string ID { get; set; }
		public string Name { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public bool IsActive { get; set; }
		public CatalogNodes Children { get; set; }
		public ItemAsset[] Assets { get; set; }
	}

	public class CatalogNodes {
		public CatalogNode[] CatalogNode { get; set; } = new CatalogNode[0];
	}
}

namespace Mediachase.Commerce.Catalog.Dto {
	using System;
	using System.Collections.Generic;

	public class CatalogDto {
		public List<CatalogRow> Catalog { get; } = new List<CatalogRow>();
		public List<CatalogLanguageRow> CatalogLanguage { get; } = new List<CatalogLanguageRow>();

		public class CatalogRow {
			public string Name { get; set; }
			public DateTime StartDate { get; set; }
			public DateTime EndDate { get; set; }
			public bool IsActive { get; set; }
			public bool IsPrimary { get; set; }
			public int SortOrder { get; set; }
			public string DefaultCurrency { get; set; }
			public string DefaultLanguage { get; set; }
			public string WeightBase { get; set; }
		}

		public class CatalogLanguageRow {
			public string LanguageCode { get; set; }
		}
	}

	public class CatalogNodeDto {
		public List<CatalogNodeRow> CatalogNode { get; } = new List<CatalogNodeRow>();

		public class CatalogNodeRow {
			public int MetaClassId { get; set; }
			public int SortOrder { get; set; }
		}
	}

	public class CatalogTaxDto {
		public List<TaxCategoryRow> TaxCategory { get; } = new List<TaxCategoryRow>();

		public class TaxCategoryRow {
			public int TaxCategoryId { get; set; }
			public string Name { get; set; }
		}
	}
}

namespace Mediachase.Commerce.Catalog.Managers {
	using System;
	using System.Data;
	using Mediachase.Commerce.Catalog.Dto;
	using Mediachase.Data.Provider;

	/// <summary>The parts of an entry to load; the stand-in always loads them all.</summary>
	public class CatalogEntryResponseGroup {
		[Flags]
		public enum ResponseGroup {
			CatalogEntryInfo = 1, Children = 2, ItemAttributes = 4, Inventory = 8, Assets = 16, Associations = 32, Nodes = 64,
			Variations = 128, Prices = 256, Seo = 512,
			CatalogEntryMedium = CatalogEntryInfo | ItemAttributes | Assets | Nodes | Seo,
			CatalogEntryFull = 1023
		}

		public CatalogEntryResponseGroup(ResponseGroup responseGroups) {
		}
	}

	/// <summary>The parts of a node to load; the stand-in always loads them all.</summary>
	public class CatalogNodeResponseGroup {
		[Flags]
		public enum ResponseGroup { CatalogNodeInfo = 1, Children = 2, Assets = 4, CatalogNodeList = 8, CatalogNodeFull = 15 }

		public CatalogNodeResponseGroup(ResponseGroup responseGroups) {
		}
	}

	public static class CatalogTaxManager {
		public static CatalogTaxDto GetTaxCategories() {
			var dto = new CatalogTaxDto();
			foreach (DataRow row in DataService.Query("SELECT TaxCategoryId, Name FROM TaxCategory ORDER BY TaxCategoryId").Rows) {
				dto.TaxCategory.Add(new CatalogTaxDto.TaxCategoryRow { TaxCategoryId = (int)row["TaxCategoryId"], Name = (string)row["Name"] });
			}
			return dto;
		}
	}
}
