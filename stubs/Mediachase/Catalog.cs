/*
 * Stand-in for the commerce host's catalogue system: catalogues, nodes and entries read from the
 * commerce database, the catalogue context and settings, the code-to-content-link converter and the
 * application context.
 */
namespace Mediachase.Commerce.Catalog {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using EPiServer.Core;
	using EPiServer.ServiceLocation;
	using Mediachase.Commerce.Catalog.Dto;
	using Mediachase.Commerce.Catalog.Managers;
	using Mediachase.Commerce.Catalog.Objects;
	using Mediachase.Data.Provider;
	using Mediachase.MetaDataPlus;

	public interface ICatalogSystem {
		CatalogDto GetCatalogDto();
		CatalogDto GetCatalogDto(int catalogId);
		Entries GetCatalogEntries(int[] catalogEntryIds, bool cacheResults, TimeSpan cacheTimeout, CatalogEntryResponseGroup responseGroup);
		Entry GetCatalogEntry(int catalogEntryId);
		CatalogNode GetCatalogNode(string code, CatalogNodeResponseGroup responseGroup);
		CatalogNodes GetCatalogNodes(string catalogName, CatalogNodeResponseGroup responseGroup);
		CatalogNodes GetCatalogNodes(int catalogId, int parentNodeId, CatalogNodeResponseGroup responseGroup);
		CatalogNodeDto GetCatalogNodeDto(int catalogNodeId);
	}

	/// <summary>Reads the catalogue tables; every part of an entry or node is loaded whatever the response group.</summary>
	[ServiceConfiguration(typeof(ICatalogSystem), Lifecycle = ServiceInstanceScope.Singleton)]
	public class CatalogSystem : ICatalogSystem {
		public CatalogDto GetCatalogDto() {
			return LoadCatalogs("1 = 1", 0);
		}

		public CatalogDto GetCatalogDto(int catalogId) {
			return LoadCatalogs("CatalogId = @Id", catalogId);
		}

		/// <summary>
		/// cacheResults and cacheTimeout are ignored, so each call reads the database anew, while
		/// the host can serve entries from its cache; IDs that have no row are dropped from the
		/// result rather than returned as gaps.
		/// </summary>
		public Entries GetCatalogEntries(int[] catalogEntryIds, bool cacheResults, TimeSpan cacheTimeout, CatalogEntryResponseGroup responseGroup) {
			return new Entries { Entry = catalogEntryIds.Select(GetCatalogEntry).Where(x => x != null).ToArray() };
		}

		public Entry GetCatalogEntry(int catalogEntryId) {
			var rows = Rows("SELECT * FROM CatalogEntry WHERE CatalogEntryId = @Id", "Id", catalogEntryId);
			if (rows.Length == 0) {
				return null;
			}
			var row = rows[0];
			var code = Text(row, "Code");
			var entry = new Entry {
				CatalogEntryId = catalogEntryId, ID = code, CatalogId = Int(row, "CatalogId"), ApplicationId = new Guid(Text(row, "ApplicationId")),
				Name = Text(row, "Name"), EntryType = Text(row, "ClassTypeId"), StartDate = Date(row, "StartDate"), EndDate = Date(row, "EndDate"),
				IsActive = Int(row, "IsActive") == 1, MetaClassId = Int(row, "MetaClassId"), InventoryStatus = Int(row, "InventoryStatus"),
				ItemAttributes = new ItemAttributes()
			};
			foreach (var variation in Rows("SELECT V.*, C.WeightBase FROM Variation V INNER JOIN CatalogEntry E ON E.CatalogEntryId = V.CatalogEntryId"
				+ " INNER JOIN [Catalog] C ON C.CatalogId = E.CatalogId WHERE V.CatalogEntryId = @Id", "Id", catalogEntryId)) {
				entry.ItemAttributes.TaxCategory = Int(variation, "TaxCategoryId");
				entry.ItemAttributes.MinQuantity = Number(variation, "MinQuantity");
				entry.ItemAttributes.MaxQuantity = Number(variation, "MaxQuantity");
				if (variation["Weight"] != DBNull.Value) {
					entry.ItemAttributes.Weight.Value = Number(variation, "Weight").ToString(CultureInfo.InvariantCulture);
					entry.ItemAttributes.Weight.Units = Text(variation, "WeightBase");
				}
			}
			entry.SeoInfo = Rows("SELECT * FROM CatalogItemSeo WHERE CatalogEntryId = @Id ORDER BY LanguageCode", "Id", catalogEntryId)
				.Select(x => new Seo {
					LanguageCode = Text(x, "LanguageCode"), Uri = Text(x, "Uri"), UriSegment = Text(x, "UriSegment"), Title = Text(x, "Title"),
					Description = Text(x, "Description"), Keywords = Text(x, "Keywords")
				}).ToArray();
			entry.Entries = new Entries {
				Entry = Rows("SELECT ChildEntryId FROM CatalogEntryRelation WHERE ParentEntryId = @Id ORDER BY SortOrder", "Id", catalogEntryId)
					.Select(x => GetCatalogEntry(Int(x, "ChildEntryId"))).Where(x => x != null).ToArray()
			};
			entry.Nodes = Nodes("SELECT N.* FROM CatalogNode N INNER JOIN NodeEntryRelation R ON R.CatalogNodeId = N.CatalogNodeId WHERE R.CatalogEntryId = @Id ORDER BY R.SortOrder",
				"Id", catalogEntryId);
			entry.Assets = Assets("CatalogEntryId", catalogEntryId);
			entry.Associations = Rows("SELECT AssociationName FROM CatalogAssociation WHERE CatalogEntryId = @Id ORDER BY SortOrder", "Id", catalogEntryId)
				.Select(x => new Association { Name = Text(x, "AssociationName") }).ToArray();
			entry.InventoryRecords = Rows("SELECT * FROM InventoryService WHERE CatalogEntryCode = @Code ORDER BY WarehouseCode", "Code", code)
				.Select(x => new InventoryRecord { CatalogEntryCode = code, WarehouseCode = Text(x, "WarehouseCode"), AdditionalQuantity = Number(x, "AdditionalQuantity") })
				.ToList();
			return entry;
		}

		public CatalogNode GetCatalogNode(string code, CatalogNodeResponseGroup responseGroup) {
			return Nodes("SELECT * FROM CatalogNode WHERE Code = @Code", "Code", code).CatalogNode.FirstOrDefault();
		}

		/// <summary>The root nodes of the named catalogue.</summary>
		public CatalogNodes GetCatalogNodes(string catalogName, CatalogNodeResponseGroup responseGroup) {
			return Nodes("SELECT N.* FROM CatalogNode N INNER JOIN [Catalog] C ON C.CatalogId = N.CatalogId WHERE C.Name = @Name AND N.ParentNodeId = 0 ORDER BY N.SortOrder",
				"Name", catalogName);
		}

		/// <summary>The child nodes of a node, or the catalogue's root nodes for parent 0.</summary>
		public CatalogNodes GetCatalogNodes(int catalogId, int parentNodeId, CatalogNodeResponseGroup responseGroup) {
			return Nodes("SELECT * FROM CatalogNode WHERE CatalogId = @Catalog AND ParentNodeId = @Parent ORDER BY SortOrder", "Catalog", catalogId, "Parent", parentNodeId);
		}

		public CatalogNodeDto GetCatalogNodeDto(int catalogNodeId) {
			var dto = new CatalogNodeDto();
			dto.CatalogNode.AddRange(Rows("SELECT * FROM CatalogNode WHERE CatalogNodeId = @Id", "Id", catalogNodeId)
				.Select(x => new CatalogNodeDto.CatalogNodeRow { MetaClassId = Int(x, "MetaClassId"), SortOrder = Int(x, "SortOrder") }));
			return dto;
		}

		private static CatalogDto LoadCatalogs(string where, int catalogId) {
			var dto = new CatalogDto();
			dto.Catalog.AddRange(Rows("SELECT * FROM [Catalog] WHERE " + where + " ORDER BY SortOrder", "Id", catalogId).Select(x => new CatalogDto.CatalogRow {
				Name = Text(x, "Name"), StartDate = Date(x, "StartDate"), EndDate = Date(x, "EndDate"),
				IsActive = Int(x, "IsActive") == 1, IsPrimary = Int(x, "IsPrimary") == 1, SortOrder = Int(x, "SortOrder"),
				DefaultCurrency = Text(x, "DefaultCurrency"), DefaultLanguage = Text(x, "DefaultLanguage"), WeightBase = Text(x, "WeightBase")
			}));
			dto.CatalogLanguage.AddRange(Rows("SELECT * FROM CatalogLanguage WHERE " + where + " ORDER BY CatalogId, LanguageCode", "Id", catalogId)
				.Select(x => new CatalogDto.CatalogLanguageRow { LanguageCode = Text(x, "LanguageCode") }));
			return dto;
		}

		private static CatalogNodes Nodes(string sql, params object[] nameValues) {
			return new CatalogNodes {
				CatalogNode = Rows(sql, nameValues).Select(x => new CatalogNode {
					CatalogNodeId = Int(x, "CatalogNodeId"), CatalogId = Int(x, "CatalogId"), ID = Text(x, "Code"), Name = Text(x, "Name"),
					StartDate = Date(x, "StartDate"), EndDate = Date(x, "EndDate"), IsActive = Int(x, "IsActive") == 1,
					Children = Nodes("SELECT * FROM CatalogNode WHERE ParentNodeId = @Parent ORDER BY SortOrder", "Parent", Int(x, "CatalogNodeId")),
					Assets = Assets("CatalogNodeId", Int(x, "CatalogNodeId"))
				}).ToArray()
			};
		}

		private static ItemAsset[] Assets(string ownerColumn, int ownerId) {
			return Rows("SELECT * FROM CatalogItemAsset WHERE " + ownerColumn + " = @Id ORDER BY SortOrder", "Id", ownerId)
				.Select(x => new ItemAsset { AssetKey = Text(x, "AssetKey"), AssetType = Text(x, "AssetType"), GroupName = Text(x, "GroupName"), SortOrder = Int(x, "SortOrder") })
				.ToArray();
		}

		private static DataRow[] Rows(string sql, params object[] nameValues) {
			return DataService.Query(sql, nameValues).Rows.Cast<DataRow>().ToArray();
		}

		private static string Text(DataRow row, string column) {
			return row[column] == DBNull.Value ? null : Convert.ToString(row[column], CultureInfo.InvariantCulture);
		}

		private static int Int(DataRow row, string column) {
			return row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
		}

		private static decimal Number(DataRow row, string column) {
			return row[column] == DBNull.Value ? 0 : Convert.ToDecimal(row[column]);
		}

		private static DateTime Date(DataRow row, string column) {
			// A date column that is not set comes back as DateTime.MinValue; a set one is parsed
			// from its text with the invariant culture.
			return row[column] == DBNull.Value ? DateTime.MinValue : DateTime.Parse((string)row[column], CultureInfo.InvariantCulture);
		}
	}

	public static class CatalogContext {
		/// <summary>
		/// This instance is created once and does not go through ServiceLocator, so registering
		/// another ICatalogSystem there leaves CatalogContext.Current unchanged; the host resolves
		/// CatalogContext.Current through its service locator.
		/// </summary>
		public static ICatalogSystem Current { get; } = new CatalogSystem();
		public static MetaDataContext MetaDataContext { get; } = new MetaDataContext();
	}

	public class CatalogConfiguration {
		public static CatalogConfiguration Instance { get; } = new CatalogConfiguration();
		public CatalogCacheSettings Cache { get; } = new CatalogCacheSettings();
	}

	public class CatalogCacheSettings {
		public TimeSpan CatalogCollectionTimeout { get; set; } = TimeSpan.FromMinutes(1);
	}

	/// <summary>A catalogue entry's content link is its CatalogEntryId under the provider CatalogContent.</summary>
	public class ReferenceConverter {
		public ContentReference GetContentLink(string code) {
			var rows = DataService.Query("SELECT CatalogEntryId FROM CatalogEntry WHERE Code = @Code", "Code", code).Rows;
			return rows.Count == 0 ? ContentReference.EmptyReference : new ContentReference((int)rows[0][0], "CatalogContent");
		}
	}

	public class CatalogKey {
		public CatalogKey(Entry entry) {
			CatalogEntryCode = entry.ID;
		}

		public string CatalogEntryCode { get; private set; }
	}
}

namespace Mediachase.Commerce.Core {
	using System;
	using Mediachase.Data.Provider;

	public class AppContext {
		public static AppContext Current { get; } = new AppContext();

		public Guid ApplicationId {
			get { return new Guid((string)DataService.Query("SELECT ApplicationId FROM Application").Rows[0][0]); }
		}
	}
}
