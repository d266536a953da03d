-- Stand-in for the commerce host's database: the tables that the add-on's SQL and the host
-- stand-ins read and write, in SQLite.
CREATE TABLE Application (ApplicationId TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE cls_Organization (OrganizationId TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE [Catalog] (CatalogId INT PRIMARY KEY, ApplicationId TEXT, Name TEXT COLLATE NOCASE, StartDate TEXT, EndDate TEXT,
  IsActive INT, IsPrimary INT, SortOrder INT, DefaultCurrency TEXT, DefaultLanguage TEXT, WeightBase TEXT, Owner TEXT);
CREATE TABLE CatalogLanguage (CatalogId INT, LanguageCode TEXT);
CREATE TABLE MetaClass (MetaClassId INT PRIMARY KEY, Name TEXT COLLATE NOCASE, FriendlyName TEXT);
CREATE TABLE MetaField (MetaFieldId INT PRIMARY KEY, Name TEXT, DataType TEXT, IsUser INT);
CREATE TABLE MetaClassMetaFieldRelation (MetaClassId INT, MetaFieldId INT);
-- One row a value: a multi-value field has a row per value, a string dictionary a row per key.
CREATE TABLE MetaValue (MetaClassId INT, ObjectId INT, MetaFieldId INT, Language TEXT COLLATE NOCASE, DictKey TEXT, Value TEXT);
CREATE TABLE CatalogNode (CatalogNodeId INT PRIMARY KEY, CatalogId INT, ApplicationId TEXT, ParentNodeId INT, Code TEXT COLLATE NOCASE,
  Name TEXT, StartDate TEXT, EndDate TEXT, IsActive INT, SortOrder INT, MetaClassId INT);
CREATE TABLE CatalogEntry (CatalogEntryId INT PRIMARY KEY, CatalogId INT, ApplicationId TEXT, Code TEXT COLLATE NOCASE, Name TEXT,
  ClassTypeId TEXT, StartDate TEXT, EndDate TEXT, IsActive INT, MetaClassId INT, InventoryStatus INT);
CREATE TABLE NodeEntryRelation (CatalogId INT, CatalogNodeId INT, CatalogEntryId INT, SortOrder INT);
CREATE TABLE CatalogEntryRelation (ParentEntryId INT, ChildEntryId INT, RelationTypeId TEXT, Quantity REAL, GroupName TEXT, SortOrder INT);
CREATE TABLE Variation (CatalogEntryId INT PRIMARY KEY, TaxCategoryId INT, MinQuantity REAL, MaxQuantity REAL, Weight REAL);
CREATE TABLE TaxCategory (TaxCategoryId INT PRIMARY KEY, Name TEXT);
CREATE TABLE CatalogItemSeo (CatalogEntryId INT, CatalogNodeId INT, LanguageCode TEXT, Uri TEXT, UriSegment TEXT,
  Title TEXT, Description TEXT, Keywords TEXT);
CREATE TABLE CatalogItemAsset (CatalogEntryId INT, CatalogNodeId INT, AssetType TEXT, AssetKey TEXT, GroupName TEXT, SortOrder INT);
CREATE TABLE CatalogAssociation (CatalogAssociationId INT PRIMARY KEY, CatalogEntryId INT, AssociationName TEXT, SortOrder INT);
CREATE TABLE CatalogEntryAssociation (CatalogAssociationId INT, CatalogEntryId INT, SortOrder INT, AssociationTypeId TEXT);
CREATE TABLE InventoryService (CatalogEntryCode TEXT COLLATE NOCASE, WarehouseCode TEXT, PurchaseAvailableQuantity REAL, AdditionalQuantity REAL);
CREATE TABLE Market (MarketId TEXT COLLATE NOCASE PRIMARY KEY, MarketName TEXT, IsEnabled INT, DefaultCurrency TEXT, DefaultLanguage TEXT);
CREATE TABLE PriceType (PriceTypeId INT PRIMARY KEY, Name TEXT, Description TEXT);
CREATE TABLE PriceDetail (PriceValueId INTEGER PRIMARY KEY, CatalogEntryCode TEXT COLLATE NOCASE, MarketId TEXT COLLATE NOCASE,
  CurrencyCode TEXT COLLATE NOCASE, PriceTypeId INT, PriceCode TEXT, ValidFrom TEXT, ValidUntil TEXT, MinQuantity REAL, UnitPrice REAL);
-- A promotion: a percentage off an entry's price (every entry where EntryCode is null) in one market (every market where null).
CREATE TABLE Promotion (PromotionId INT PRIMARY KEY, Name TEXT, MarketId TEXT COLLATE NOCASE, EntryCode TEXT COLLATE NOCASE, PercentOff REAL,
  ValidFrom TEXT, ValidUntil TEXT, IsActive INT);
-- CMS content (folders and media); a catalogue item is content too, under the provider name CatalogContent.
CREATE TABLE Content (ContentId INT PRIMARY KEY, ParentId INT, ContentGuid TEXT, Name TEXT, ContentType TEXT, BlobId TEXT, BinaryData BLOB);
CREATE TABLE OrderGroup (OrderGroupId INTEGER PRIMARY KEY, CustomerId TEXT, Name TEXT, OrderType TEXT, MarketId TEXT,
  Currency TEXT, Created TEXT);
CREATE TABLE LineItem (LineItemId INTEGER PRIMARY KEY, OrderGroupId INT, Code TEXT, Quantity REAL, PlacedPrice REAL);
CREATE TABLE OrderNote (OrderNoteId INTEGER PRIMARY KEY, OrderGroupId INT, CustomerId TEXT, Title TEXT, Detail TEXT, Type TEXT, Created TEXT);
