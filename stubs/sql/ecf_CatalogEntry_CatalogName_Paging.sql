-- Stand-in for the host's stored procedure: page @StartPage (1-based) of @PageSize entries of the catalogue named
-- @CatalogName, sorted by the column named in @SortBy, with intTotalHits the count of all matching entries.
WITH entries AS (SELECT CE.CatalogEntryId, COUNT(*) OVER() AS intTotalHits, ROW_NUMBER() OVER(ORDER BY
    CASE WHEN @SortAsc = 1 THEN CASE lower(@SortBy) WHEN 'name' THEN CE.Name WHEN 'code' THEN CE.Code WHEN 'startdate' THEN CE.StartDate
      WHEN 'enddate' THEN CE.EndDate ELSE CE.CatalogEntryId END END ASC,
    CASE WHEN @SortAsc = 0 THEN CASE lower(@SortBy) WHEN 'name' THEN CE.Name WHEN 'code' THEN CE.Code WHEN 'startdate' THEN CE.StartDate
      WHEN 'enddate' THEN CE.EndDate ELSE CE.CatalogEntryId END END DESC, CE.CatalogEntryId) AS RowNumber
  FROM CatalogEntry CE INNER JOIN [Catalog] C ON C.CatalogId = CE.CatalogId
  WHERE C.Name = @CatalogName AND (@ReturnInactive = 1 OR CE.IsActive = 1))
SELECT CatalogEntryId, intTotalHits FROM entries
WHERE RowNumber > (@StartPage - 1) * @PageSize AND RowNumber <= @StartPage * @PageSize ORDER BY RowNumber;
