-- Stand-in for the host's stored procedure: the catalogue relations of entry @ChildEntryId; first the nodes it sits in,
-- then the entries it is a child of.
SELECT R.CatalogId, R.CatalogNodeId, R.CatalogEntryId, R.SortOrder FROM NodeEntryRelation R
  INNER JOIN CatalogEntry CE ON CE.CatalogEntryId = R.CatalogEntryId
  WHERE R.CatalogEntryId = @ChildEntryId AND CE.ApplicationId = @ApplicationId ORDER BY R.SortOrder;
SELECT R.ParentEntryId, R.ChildEntryId, R.RelationTypeId, R.Quantity, R.GroupName, R.SortOrder FROM CatalogEntryRelation R
  INNER JOIN CatalogEntry P ON P.CatalogEntryId = R.ParentEntryId
  WHERE R.ChildEntryId = @ChildEntryId AND P.ApplicationId = @ApplicationId ORDER BY R.SortOrder;
