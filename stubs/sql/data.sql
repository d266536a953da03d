-- Stand-in for the commerce host's data: a small sample site (catalogues, meta data, markets, prices,
-- media and orders) that every host stand-in reads.
INSERT INTO Application VALUES ('3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'Commerce');
INSERT INTO [Catalog] VALUES
  (1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'Fashion', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 0, 'USD', 'en', 'kgs', NULL),
  (2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'Kitchen', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 0, 1, 'USD', 'en', 'kgs', NULL);
INSERT INTO CatalogLanguage VALUES (1, 'en'), (1, 'sv'), (2, 'en'), (2, 'sv');

INSERT INTO MetaClass VALUES (1, 'FashionProduct', 'Fashion product'), (2, 'FashionVariant', 'Fashion variant'), (3, 'FashionNode', 'Fashion node'),
  (4, 'KitchenPackage', 'Kitchen package');
INSERT INTO MetaField VALUES (1, 'Brand', 'ShortString', 1), (2, 'Description', 'LongHtmlString', 1), (3, 'Colors', 'EnumMultiValue', 1),
  (4, 'Features', 'StringDictionary', 1), (5, 'InternalNote', 'ShortString', 1), (6, '_ExcludedCatalogEntryMarkets', 'LongString', 1),
  (7, 'Size', 'ShortString', 1), (8, 'Color', 'ShortString', 1), (9, 'Title', 'ShortString', 1);
INSERT INTO MetaClassMetaFieldRelation VALUES (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (2, 7), (2, 8), (3, 9);
INSERT INTO MetaValue VALUES
  (1, 100, 1, 'en', NULL, 'Stride'), (1, 100, 1, 'sv', NULL, 'Stride'),
  (1, 100, 2, 'en', NULL, '<p>A light <b>running</b> shoe</p>'), (1, 100, 2, 'sv', NULL, '<p>En lätt <b>löparsko</b></p>'),
  (1, 100, 3, 'en', NULL, 'Red'), (1, 100, 3, 'en', NULL, 'Blue'), (1, 100, 3, 'sv', NULL, 'Röd'), (1, 100, 3, 'sv', NULL, 'Blå'),
  (1, 100, 4, 'en', 'Sole', 'Rubber'), (1, 100, 4, 'en', 'Upper', 'Mesh'), (1, 100, 4, 'sv', 'Sole', 'Gummi'), (1, 100, 4, 'sv', 'Upper', 'Nät'),
  (1, 100, 5, 'en', NULL, 'Reorder in May'), (1, 100, 5, 'sv', NULL, 'Beställ i maj'),
  (1, 100, 6, 'en', NULL, 'DE'), (1, 100, 6, 'sv', NULL, 'DE'),
  (1, 103, 1, 'en', NULL, 'Hide'), (1, 103, 1, 'sv', NULL, 'Hide'),
  (1, 103, 2, 'en', NULL, '<p>A warm leather boot</p>'), (1, 103, 2, 'sv', NULL, '<p>En varm läderkänga</p>'),
  (1, 105, 2, 'sv', NULL, '<p>Ett presentkort</p>'),
  (1, 107, 1, 'en', NULL, 'Breeze'), (1, 107, 1, 'sv', NULL, 'Breeze'),
  (1, 200, 1, 'en', NULL, 'Edge'), (1, 200, 1, 'sv', NULL, 'Edge'),
  (2, 101, 7, 'en', NULL, '42'), (2, 101, 7, 'sv', NULL, '42'), (2, 101, 8, 'en', NULL, 'Red'), (2, 101, 8, 'sv', NULL, 'Röd'),
  (2, 102, 7, 'en', NULL, '43'), (2, 102, 7, 'sv', NULL, '43'), (2, 102, 8, 'en', NULL, 'Blue'), (2, 102, 8, 'sv', NULL, 'Blå'),
  (2, 104, 7, 'en', NULL, '44'), (2, 104, 7, 'sv', NULL, '44'), (2, 104, 8, 'en', NULL, 'Brown'), (2, 104, 8, 'sv', NULL, 'Brun'),
  (2, 201, 7, 'en', NULL, '20 cm'), (2, 201, 7, 'sv', NULL, '20 cm'),
  (3, 10, 9, 'en', NULL, 'Men'), (3, 10, 9, 'sv', NULL, 'Herr'), (3, 11, 9, 'en', NULL, 'Men''s shoes'), (3, 11, 9, 'sv', NULL, 'Herrskor'),
  (3, 12, 9, 'en', NULL, 'Women'), (3, 12, 9, 'sv', NULL, 'Dam'), (3, 20, 9, 'en', NULL, 'Knives'), (3, 20, 9, 'sv', NULL, 'Knivar');

INSERT INTO CatalogNode VALUES
  (10, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 0, 'mens', 'Mens', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 3),
  (11, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 10, 'mens-shoes', 'Mens shoes', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 3),
  (12, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 0, 'womens', 'Womens', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 2, 3),
  (20, 2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 0, 'knives', 'Knives', '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 3);
INSERT INTO CatalogEntry VALUES
  (100, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-100', 'Running Shoe', 'Product', '2021-03-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 1),
  (101, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'V-101', 'Running Shoe Red 42', 'Variation', '2021-03-02 00:00:00', '2099-12-31 00:00:00', 1, 2, 1),
  (102, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'V-102', 'Running Shoe Blue 43', 'Variation', '2021-03-03 00:00:00', '2099-12-31 00:00:00', 1, 2, 1),
  (103, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-103', 'Leather Boot', 'Product', '2020-09-15 00:00:00', '2099-12-31 00:00:00', 1, 1, 1),
  (104, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'V-104', 'Leather Boot 44', 'Variation', '2020-09-15 00:00:00', '2099-12-31 00:00:00', 1, 2, 1),
  (105, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-105', 'Gift Card', 'Product', '2022-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 0),
  (106, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-106', 'Old Hat', 'Product', '2019-05-01 00:00:00', '2099-12-31 00:00:00', 0, 1, 0),
  (107, 1, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-107', 'Summer Dress', 'Product', '2023-06-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 1),
  (200, 2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'P-200', 'Chef Knife', 'Product', '2021-01-01 00:00:00', '2099-12-31 00:00:00', 1, 1, 1),
  (201, 2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'V-201', 'Chef Knife 20 cm', 'Variation', '2021-01-01 00:00:00', '2099-12-31 00:00:00', 1, 2, 1),
  (202, 2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'PK-202', 'Knife Set', 'Package', '2021-01-01 00:00:00', '2099-12-31 00:00:00', 1, 4, 1),
  (203, 2, '3f8c2b1e-6d4a-4c5e-9b7a-2d1e0f3a4b5c', 'V-203', 'Knife Sharpener', 'Variation', '2021-01-01 00:00:00', '2099-12-31 00:00:00', 1, 2, 1);
INSERT INTO NodeEntryRelation VALUES (1, 11, 100, 0), (1, 11, 101, 1), (1, 11, 102, 2), (1, 11, 103, 3), (1, 12, 106, 0), (1, 12, 107, 1), (2, 20, 200, 0);
INSERT INTO CatalogEntryRelation VALUES (100, 101, 'ProductVariation', 1, 'default', 0), (100, 102, 'ProductVariation', 1, 'default', 1),
  (103, 104, 'ProductVariation', 1, 'default', 0), (200, 201, 'ProductVariation', 1, 'default', 0);
INSERT INTO TaxCategory VALUES (1, 'Standard'), (2, 'Reduced');
INSERT INTO Variation VALUES (101, 1, 1, 10, 2), (102, 1, 1, 10, 2), (104, 1, 1, 10, 2), (201, 1, 1, 10, 2), (203, 1, 1, 10, 1.5);
INSERT INTO CatalogItemSeo VALUES
  (100, NULL, 'en', 'running-shoe', 'running-shoe', 'Running Shoe', 'A light running shoe', 'shoe,running'),
  (100, NULL, 'sv', 'lopsko', 'lopsko', 'Löparsko', 'En lätt löparsko', 'sko,löpning'),
  (101, NULL, 'en', 'running-shoe-red-42', 'running-shoe-red-42', 'Running Shoe Red 42', 'Red, size 42', 'shoe,red'),
  (101, NULL, 'sv', 'lopsko-rod-42', 'lopsko-rod-42', 'Löparsko röd 42', 'Röd, storlek 42', 'sko,röd');
INSERT INTO CatalogItemAsset VALUES (100, NULL, 'ImageFile', 'a0000000-0000-4000-8000-000000000003', 'default', 0),
  (101, NULL, 'ImageFile', 'a0000000-0000-4000-8000-000000000003', 'default', 0), (NULL, 11, 'ImageFile', 'a0000000-0000-4000-8000-000000000004', 'default', 0);
INSERT INTO CatalogAssociation VALUES (1, 100, 'CrossSell', 0);
INSERT INTO CatalogEntryAssociation VALUES (1, 103, 0, 'Default');
INSERT INTO InventoryService VALUES ('V-101', 'nyc', 10, 10), ('V-102', 'nyc', 3, 3), ('V-102', 'sthlm', 5, 5);

INSERT INTO Market VALUES ('US', 'United States', 1, 'USD', 'en'), ('SE', 'Sweden', 1, 'SEK', 'sv'), ('DE', 'Germany', 0, 'EUR', 'de');
INSERT INTO PriceType VALUES (0, 'AllCustomers', 'All customers'), (1, 'Customer', 'Customer'), (2, 'CustomerPriceGroup', 'Price group');
INSERT INTO PriceDetail (CatalogEntryCode, MarketId, CurrencyCode, PriceTypeId, PriceCode, ValidFrom, ValidUntil, MinQuantity, UnitPrice) VALUES
  ('V-101', 'US', 'USD', 0, '', '2020-01-01 00:00:00', NULL, 0, 100), ('V-101', 'SE', 'SEK', 0, '', '2020-01-01 00:00:00', NULL, 0, 950),
  ('V-101', 'DE', 'EUR', 0, '', '2020-01-01 00:00:00', NULL, 0, 90), ('V-102', 'US', 'USD', 0, '', '2020-01-01 00:00:00', NULL, 0, 120),
  ('V-104', 'US', 'USD', 0, '', '2020-01-01 00:00:00', NULL, 0, 200), ('P-105', 'US', 'USD', 0, '', '2020-01-01 00:00:00', NULL, 0, 50),
  ('P-100', 'US', 'USD', 0, '', '2020-01-01 00:00:00', NULL, 0, 110);
INSERT INTO Promotion VALUES (1, 'Shoe sale', 'US', 'V-101', 10, '2020-01-01 00:00:00', '2099-12-31 00:00:00', 1);

INSERT INTO Content VALUES (1, 0, 'a0000000-0000-4000-8000-000000000001', 'Root', 'ContentFolder', NULL, NULL),
  (2, 1, 'a0000000-0000-4000-8000-000000000002', 'Global assets', 'ContentFolder', NULL, NULL),
  (3, 2, 'a0000000-0000-4000-8000-000000000003', 'red-shoe.jpg', 'ImageFile', 'epi.fx.blob://default/a1b2/c3d4/red-shoe.jpg',
    X'89504E470D0A1A0A0000000D4948445200000004000000020802000000F0CAEA34000000104944415478DA6338212707470CC81C006F0A0821EEA47DF90000000049454E44AE426082'),
  (4, 2, 'a0000000-0000-4000-8000-000000000004', 'blue-shoe.jpg', 'ImageFile', 'epi.fx.blob://default/a1b2/c3d5/blue-shoe.jpg',
    X'89504E470D0A1A0A0000000D4948445200000004000000020802000000F0CAEA34000000104944415478DA6390933B01470CC81C00646A082109426D670000000049454E44AE426082'),
  (5, 1, 'a0000000-0000-4000-8000-000000000005', 'Prints', 'ContentFolder', NULL, NULL),
  (6, 5, 'a0000000-0000-4000-8000-000000000006', 'recommendation-1001.pdf', 'GenericMedia', 'epi.fx.blob://default/e5f6/a7b8/recommendation-1001.pdf',
    X'255044462D312E34207265636F6D6D656E646174696F6E20313030310A2525454F460A');

INSERT INTO OrderGroup VALUES (1001, 'c0ffee00-0000-4000-8000-000000000001', 'Default', 'PurchaseOrder', 'US', 'USD', '2026-11-01 10:00:00'),
  (2001, 'c0ffee00-0000-4000-8000-000000000001', 'Default', 'Cart', 'US', 'USD', '2026-12-01 09:00:00');
INSERT INTO LineItem VALUES (1, 1001, 'V-102', 1, 120), (2, 2001, 'V-101', 1, 90), (3, 2001, 'V-104', 1, 200);
