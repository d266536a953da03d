/*
 * Serves read-only catalog queries: the entries, top-level products or variants under a catalog
 * code, and the child nodes of a node. Every entry endpoint follows the same path: log the call,
 * reject an invalid model state, take a language from a single Accept-Language value, find
 * matching entry IDs with SQL, load those entries in one batch, map each through
 * CustomEntryModelFactory and wrap the list in Entries with its counts. Node entries come from a
 * stored procedure that pages in the database. Products and variants come from text queries. When
 * an Expression header is present, all entries of the node are loaded and the expression and
 * paging are applied in memory afterwards.
 */
using EPiServer.ServiceApi.Configuration;
using EPiServer.ServiceApi.Util;
using EPiServer.ServiceLocation;
using Mediachase.Commerce.Catalog;
using Mediachase.Commerce.Catalog.Managers;
using Mediachase.Commerce.Catalog.Objects;
using Mediachase.Commerce.Core;
using Mediachase.Commerce.Pricing;
using Mediachase.Commerce;
using PELSALIA.Framework.Models.Services;
using PELSALIA.Framework.Utils;
using RenleRa.InDesignIntegration.ConstructionModel;
using PELSALIAJoinCMS.InDesignIntegration.Filter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Net.Http.Headers;
using Mediachase.Data.Provider;
using System.Data;
using EPiServer.Web.Routing;
using Mediachase.Commerce.Catalog.Data;
using AppContext = Mediachase.Commerce.Core.AppContext;
using RenleRa.InDesignIntegration.Expression;
using Entries = PELSALIA.Framework.Models.Services.Entries;

namespace RenleRa.InDesignIntegration.Controllers
{
    [RoutePrefix("nisapi")]
    [RequireHttps]
    [AddonVersionFilter]
    public class IDNodeController : ApiController
    {
        #region Private members
        // logger
        private static readonly ApiCallLogger _logger;

        /// <summary>
        /// Resolved in the constructor and shared by the endpoints, the ID lookups and both model
        /// factories.
        /// </summary>
        private readonly ICatalogSystem _catalogSystem;

        private readonly CustomEntryModelFactory _entryModelFactory;

        private readonly CustomNodeModelFactory _nodeModelFactory;
        #endregion

        #region Constructors

        /// <summary>
        /// <see cref="IDNodeController"/> static constructor.
        /// </summary>
        static IDNodeController()
        {
            // One logger shared by every instance, because the static constructor sets it once for
            // the type.
            _logger = new ApiCallLogger(typeof(IDNodeController));
        }

        /// <summary>
        /// Parameterless constructor for node controller.
        /// </summary>
        public IDNodeController()
        {
            // The entry factory is built with the same catalog system the endpoints query, plus
            // price, reference and URL services from the service locator.
            _logger.Debug(string.Format("Constructing {0}.", typeof(IDNodeController).AssemblyQualifiedName));

            _catalogSystem = ServiceLocator.Current.GetInstance<ICatalogSystem>();
            _entryModelFactory = new CustomEntryModelFactory(
                _catalogSystem,
                CatalogContext.MetaDataContext,
                ServiceLocator.Current.GetInstance<IPriceDetailService>(),
                ServiceLocator.Current.GetInstance<ReferenceConverter>(),
                ServiceLocator.Current.GetInstance<UrlResolver>()
                );
            // The node factory uses the same meta data context and catalog system as the entry
            // factory.
            _nodeModelFactory = new CustomNodeModelFactory(CatalogContext.MetaDataContext, _catalogSystem, ServiceLocator.Current.GetInstance<UrlResolver>());
        }
        #endregion

        /// <summary>
        /// Load all the entries for a node by Id.
        /// The startPage and pageSize parameters control the pagination of the result.
        /// Sorting of product or can be done by supplying the optional sortBy and sortAsc parameters
        /// The optional expression parameter allows filtering and reduction of results.
        /// 
        /// The method will return a object containing an array of Entry objects, the total count of all
        /// matching results and the total pages available for the result set.
        ///
        /// GET commerce/nodes/{code}/entries/{startPage}/{pageSize}/{sortBy}/{sortAsc}/
        /// </summary>
        /// <param name="code">The Code of the Node</param>
        /// <param name="startPage">Start page</param>
        /// <param name="pageSize">Amount per page</param>
        /// <param name="sortBy">Name of the property to sort by</param>
        /// <param name="sortAsc">The sort direction, true for ascending, false for descending</param>

        [HttpGet]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        [Route("{version}/commerce/nodes/{code}/entries/{startPage:int}/{pageSize:int}/{sortBy}/{sortAsc:bool}", Name = "GetNodeEntriesForID")]
        public IHttpActionResult GetNodeEntriesForID(string code, int startPage, int pageSize, string sortBy, bool sortAsc)
        {
            _logger.LogGet("GetNodeEntriesForID", Request, new[] { code });

            if (!ModelState.IsValid) return BadRequest(ModelState);
            

            if (Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return StatusCode(HttpStatusCode.NotAcceptable);
            }

            // Only exactly one Accept-Language value is used. When there is none, an empty string
            // is passed to the entry factory.
            string language = Request.Headers.AcceptLanguage.Count == 1 ? Request.Headers.AcceptLanguage.First().Value : string.Empty;


            string expression = string.Empty;
            bool filter = false;
            IEnumerable<string> headerValues = new List<string>();
            // Only the first Expression header value is read, and it is decoded with
            // NamingUtils.UTF32ToString before use. A missing or empty header leaves filter false,
            // so the request is paged by the stored procedure.
            if (Request.Headers.TryGetValues("Expression", out headerValues))
            {
                expression = headerValues.FirstOrDefault();
                expression = NamingUtils.UTF32ToString(expression);
            }
            if (!string.IsNullOrEmpty(expression))
            {
                filter = true;
            }

            // Only node info is requested, because the node's CatalogNodeId is all the later
            // queries need. An unknown code returns 404.
            var node = _catalogSystem.GetCatalogNode(code, new CatalogNodeResponseGroup(CatalogNodeResponseGroup.ResponseGroup.CatalogNodeInfo));
            if (node == null)
            {
                return NotFound();
            }
            Entries entryModels = new Entries();

            List<int> entryIds = new List<int>();
            int totalRecords = 0;
            if (filter)
            {
                // The first call fetches a page of one row only to learn the node's total. The
                // second call asks for page 1 with that total as page size, so the expression
                // later sees every entry. Example: with 250 entries, the first call gives
                // totalRecords 250 and the second returns all 250 IDs.
                LoadByPaging(node.CatalogNodeId, 1, 1, sortBy, sortAsc, out totalRecords);
                entryIds = LoadByPaging(node.CatalogNodeId, 1, totalRecords, sortBy, sortAsc, out totalRecords);
            }
            else
            {
                // Without a filter the stored procedure returns just the requested page, and
                // totalRecords is the node's full count.
                entryIds = LoadByPaging(node.CatalogNodeId, startPage, pageSize, sortBy, sortAsc, out totalRecords);
            }



            // When no IDs match, entryModels keeps its defaults and is still returned with status
            // 200.
            if (entryIds.Count > 0)
            {
                // All entries for the collected IDs are loaded in a single call, using the catalog
                // collection cache timeout from configuration.
                var entries = _catalogSystem.GetCatalogEntries(entryIds.ToArray(), true, CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout, new CatalogEntryResponseGroup(
                    (CatalogEntryResponseGroup.ResponseGroup)98));

                // Each catalog entry is turned into a response model in the language taken from
                // the header.
                var models = entries.Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();

                ExpressionUtil expUtil = new ExpressionUtil();
                if (filter)
                {
                    // FilterEntry receives all models and applies the expression and the requested
                    // page. Its out value replaces totalRecords, so counts and pages describe the
                    // filtered set rather than the whole node.
                    entryModels.EntryResults = expUtil.FilterEntry(models, expression, startPage, pageSize, out totalRecords);
                }
                else
                {
                    entryModels.EntryResults = models;
                }

                entryModels.TotalCount = totalRecords;
                // Rounds up so a partial last page counts. Example: 45 records with pageSize 20
                // gives 2.25, which becomes 3 pages.
                entryModels.TotalPages = (int)Math.Ceiling((decimal)totalRecords / pageSize);
            }

            var result = new ResponseContentMessage<Entries>(entryModels);

            return Ok(result);
        }


        /// <summary>
        /// Load all the products for a node by Id.
        /// The startPage and pageSize parameters control the pagination of the result.
        /// Sorting of product or can be done by supplying the optional sortBy and sortAsc parameters
        /// 
        /// The method will return a object containing an array of Entry objects, the total count of all
        /// matching results and the total pages available for the result set.
        ///
        /// GET commerce/nodes/{code}/products/{startPage}/{pageSize}/{sortBy}/{sortAsc}/
        /// </summary>
        /// <param name="code">The Code of the Node</param>
        /// <param name="startPage">Start page</param>
        /// <param name="pageSize">Amount per page</param>
        /// <param name="sortBy">Name of the property to sort by</param>
        /// <param name="sortAsc">The sort direction, true for ascending, false for descending</param>

        [HttpGet]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        [Route("{version}/commerce/nodes/{code}/products/{startPage:int}/{pageSize:int}/{sortBy}/{sortAsc:bool}", Name = "GetProductsByNodeCode")]
        public IHttpActionResult GetProductsByNodeCode(string code, int startPage, int pageSize, string sortBy, bool sortAsc)
        {
            _logger.LogGet("GetProductsByNodeCode", Request, new[] { code });

            if (!ModelState.IsValid) return BadRequest(ModelState);

            if (Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return StatusCode(HttpStatusCode.NotAcceptable);
            }

            string language = Request.Headers.AcceptLanguage.Count == 1 ? Request.Headers.AcceptLanguage.First().Value : string.Empty;
            
            var node = _catalogSystem.GetCatalogNode(code, new CatalogNodeResponseGroup(CatalogNodeResponseGroup.ResponseGroup.CatalogNodeInfo));
            if (node == null)
            {
                return NotFound();
            }

            Entries entryModels = new Entries();

            List<int> entryIds = new List<int>();
            int totalRecords = 0;

            // Paging and sorting happen in SQL here, and no Expression header is read for
            // products.
            entryIds = LoadProductIdsByPagingSQL(node.CatalogNodeId, startPage, pageSize, sortBy, sortAsc, out totalRecords);


            if (entryIds.Count > 0)
            {
                var entries = _catalogSystem.GetCatalogEntries(entryIds.ToArray(), true, CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout, new CatalogEntryResponseGroup(
                    (CatalogEntryResponseGroup.ResponseGroup)114
                    ));

                var models = entries.Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();

                entryModels.EntryResults = models;
                entryModels.TotalCount = totalRecords;
                // Pages are computed the same way as for node entries, e.g. 41 products at 20 per
                // page give 3 pages.
                entryModels.TotalPages = (int)Math.Ceiling((decimal)totalRecords / pageSize);
            }

            var result = new ResponseContentMessage<Entries>(entryModels);

            return Ok(result);
        }


        /// <summary>
        /// Load all the variant for a parent
        /// Sorting of product or can be done by supplying the optional sortBy and sortAsc parameters
        /// 
        /// The method will return a object containing an array of Entry objects and the total count of all
        /// matching results.
        ///
        /// GET commerce/nodes/{parentCode}/variants/{sortBy}/{sortAsc}
        /// </summary>
        /// <param name="parentCode">The Code of the parentCode</param>
        /// <param name="sortBy">Name of the property to sort by</param>
        /// <param name="sortAsc">The sort direction, true for ascending, false for descending</param>

        [HttpGet]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        [Route("{version}/commerce/nodes/{parentCode}/variants/{sortBy}/{sortAsc:bool}", Name = "GetVariantsByParentCode")]
        public IHttpActionResult GetVariantsByParentCode(string parentCode, string sortBy, bool sortAsc)
        {
            _logger.LogGet("GetVariantsByParentCode", Request, new[] { parentCode });

            if (!ModelState.IsValid) return BadRequest(ModelState);

            if (Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return StatusCode(HttpStatusCode.NotAcceptable);
            }

            string language = Request.Headers.AcceptLanguage.Count == 1 ? Request.Headers.AcceptLanguage.First().Value : string.Empty;

            Entries entryModels = new Entries();

            List<int> entryIds = new List<int>();
            int totalRecords = 0;

            // Variants are not paged, so every child of the parent is returned.
            entryIds = LoadVariantIdsByParentCode(parentCode, sortBy, sortAsc, out totalRecords);


            if (entryIds.Count > 0)
            {
                var entries = _catalogSystem.GetCatalogEntries(entryIds.ToArray(), true, CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout, new CatalogEntryResponseGroup(
                    (CatalogEntryResponseGroup.ResponseGroup)626
                    ));

                var models = entries.Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();

                entryModels.EntryResults = models;
                // Only TotalCount is set. TotalPages keeps its default because this route takes no
                // page size.
                entryModels.TotalCount = totalRecords;
            }

            var result = new ResponseContentMessage<Entries>(entryModels);
            return Ok(result);
        }


        /// <summary>
        /// Returns the IDs of the child entries related to the active entry with the given code,
        /// plus their count through totalRecords. The CTE joins CatalogEntry as the parent to
        /// CatalogEntryRelation and numbers the rows by the given column of each child row.
        /// </summary>
        private List<int> LoadVariantIdsByParentCode(string parentCode, string sortBy, bool sortAsc, out int totalRecords)
        {
            
            List<int> entryIds = new List<int>();
            totalRecords = 0;

            DataCommand sqlCommand = CatalogDataHelper.CreateDataCommand();
            sqlCommand.CommandType = CommandType.Text;
            // The sort column goes straight into the SQL text, so it is first reduced to letters,
            // digits and underscores. Example: "Start-Date" becomes "StartDate".
            string sql = "WITH entries AS (SELECT CER.ChildEntryId, ROW_NUMBER() OVER(ORDER BY V." + ToSafeColumnName(sortBy);
            if (!sortAsc)
            {
                sql += " DESC";
            }
            // COUNT(...) OVER() repeats the total number of child rows on every row, so any single
            // row gives the full count.
            sql += ") as intRow, COUNT(CER.ChildEntryId) OVER() AS intTotalHits " +
                "FROM [CatalogEntry] CE INNER JOIN [CatalogEntryRelation] CER ON CE.CatalogEntryId = CER.ParentEntryId " +
                "INNER JOIN [CatalogEntry] V ON V.CatalogEntryId = CER.ChildEntryId " +
                " WHERE CE.ApplicationId = '" + AppContext.Current.ApplicationId + "' ";

            sql += " AND CE.IsActive = 1";
            // The parent code is bound as an NVarChar parameter rather than written into the text.
            // A null code is sent as an empty string.
            sql += " AND CE.Code = @ParentCode";

            sql += ") SELECT ChildEntryId, intTotalHits FROM entries ORDER BY intRow";

            sqlCommand.CommandText = sql;

            DataParameters parameters = new DataParameters();
            parameters.Add(new DataParameter("ParentCode", parentCode ?? string.Empty, DataParameterType.NVarChar));
            sqlCommand.Parameters = parameters;

            // Every row carries the same intTotalHits, so overwriting totalRecords on each row
            // leaves the total. When there are no rows it stays 0.
            using (IDataReader reader = DataService.LoadReader(sqlCommand).DataReader)
            {
                while (reader.Read())
                {
                    entryIds.Add((int)reader["ChildEntryId"]);
                    totalRecords = (int)reader["intTotalHits"];
                    
                }
            }

            return entryIds;
        }


        /// <summary>
        /// Returns one page of active top-level products linked to the node, plus the count of all
        /// such products. Page bounds are 1-based and inclusive. Example: startPage 3 with pageSize
        /// 20 gives rows 41 to 60.
        /// </summary>
        private List<int> LoadProductIdsByPagingSQL(int nodeId, int startPage, int pageSize, string sortBy, bool sortAsc, out int totalRecords)
        {
            List<int> entryIds = new List<int>();
            totalRecords = 0;

            DataCommand sqlCommand = CatalogDataHelper.CreateDataCommand();
            sqlCommand.CommandType = CommandType.Text;
            int intFrom = (startPage - 1) * pageSize + 1;
            int intTo = startPage * pageSize;

            // DISTINCT is needed because the LEFT JOIN to CatalogEntryRelation repeats a product
            // once for each child relation it has.
            string sql = "WITH entries AS (SELECT DISTINCT CE.CatalogEntryId, CE.Name, CE.Code, CE.StartDate, CE.EndDate, CE.ClassTypeId "
                + "FROM [NodeEntryRelation] NER "
                + " INNER JOIN [CatalogEntry] CE on NER.CatalogEntryId = CE.CatalogEntryId "
                + " INNER JOIN [Catalog] C ON CE.CatalogId = C.CatalogId "
                + " LEFT JOIN [CatalogEntryRelation] CER ON CE.CatalogEntryId = CER.ParentEntryId "
                + " WHERE C.ApplicationId = '" + AppContext.Current.ApplicationId + "' "
                + " AND NER.CatalogNodeId = " + nodeId;


            sql += " AND CE.IsActive = 1";
            sql += " AND CE.ClassTypeId = 'Product'";
            // An entry that appears as a child in any relation is excluded, so only entries
            // without a parent remain.
            sql += " AND CE.CatalogEntryId not in (SELECT ChildEntryId FROM [CatalogEntryRelation])";
            // The count and row numbers are computed over the de-duplicated CTE before the page
            // filter. intTotalHits is therefore the total across all pages, while only rows
            // intFrom to intTo are returned.
            sql += ") SELECT CatalogEntryId, intTotalHits FROM "
                    + " (SELECT CatalogEntryId, count(CatalogEntryId) OVER() intTotalHits, ROW_NUMBER() OVER(ORDER BY " + ToSafeColumnName(sortBy);
            if (!sortAsc)
            {
                sql += " DESC";
            }
            sql += ") as intRow FROM entries) newEntries "
                + "WHERE intRow BETWEEN " + intFrom + " AND " + intTo;

            sqlCommand.CommandText = sql;

            using (IDataReader reader = DataService.LoadReader(sqlCommand).DataReader)
            {
                while (reader.Read())
                {
                    entryIds.Add((int)reader["CatalogEntryId"]);
                    totalRecords = (int)reader["intTotalHits"];
                    
                }
            }

            return entryIds;
        }

        /// <summary>
        /// Keeps only letters, digits and underscores, in their original order. A null name becomes
        /// an empty string.
        /// </summary>
        private static string ToSafeColumnName(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }
            return new string(name.Where(ch => char.IsLetterOrDigit(ch) || ch == '_').ToArray());
        }

        /// <summary>
        /// Calls the stored procedure ecf_CatalogEntry_CatalogNodeId_Paging with the application,
        /// node, page bounds and sort settings, always excluding inactive entries. sortBy is passed
        /// unchanged as a parameter. It reads CatalogEntryId and intTotalHits from each row, in the
        /// same way as the text-query loaders.
        /// </summary>
        private List<int> LoadByPaging(int nodeId, int startPage, int pageSize, string sortBy, bool sortAsc, out int totalRecords)
        {
            List<int> entryIds = new List<int>();
            totalRecords = 0;

            DataCommand sqlCommand = CatalogDataHelper.CreateDataCommand();
            sqlCommand.CommandText = "ecf_CatalogEntry_CatalogNodeId_Paging";

            DataParameters parameters = new DataParameters();
            parameters.Add(new DataParameter("ApplicationId", AppContext.Current.ApplicationId, DataParameterType.Guid));
            parameters.Add(new DataParameter("CatalogNodeId", nodeId, DataParameterType.Int));
            parameters.Add(new DataParameter("StartPage", startPage, DataParameterType.Int));
            parameters.Add(new DataParameter("PageSize", pageSize, DataParameterType.Int));
            parameters.Add(new DataParameter("SortBy", sortBy, DataParameterType.NVarChar));
            parameters.Add(new DataParameter("SortAsc", sortAsc, DataParameterType.Bit));
            parameters.Add(new DataParameter("ReturnInactive", false, DataParameterType.Bit));
            sqlCommand.Parameters = parameters;

            using (IDataReader reader = DataService.LoadReader(sqlCommand).DataReader)
            {
                while (reader.Read())
                {
                    entryIds.Add((int)reader["CatalogEntryId"]);
                    // intTotalHits is read from every row, and the last value read is the one
                    // returned. With no rows totalRecords stays 0.
                    totalRecords = (int)reader["intTotalHits"];
                }
            }

            return entryIds;
        }

        /// <summary>
        /// Load all the SubNodes of a node by code.
        /// 
        /// GET commerce/nodes/{code}/subnodes
        /// </summary>
        /// <param name="code">Code of the root node</param>
        [HttpGet]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<List<CatalogNode>>))]
        [Route("{version}/commerce/nodes/{code}/subnodes", Name = "GetNodeSubNodesForID")]
        public IHttpActionResult GetNodeSubNodesForID(string code)
        {
            _logger.LogGet("GetNodeSubNodesForID", Request, new[] { code });

            if (!ModelState.IsValid) return BadRequest(ModelState);


            if (Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return StatusCode(HttpStatusCode.NotAcceptable);
            }

            string language = Request.Headers.AcceptLanguage.Count == 1 ? Request.Headers.AcceptLanguage.First().Value : string.Empty;

            // find the catalog node
            var node = _catalogSystem.GetCatalogNode(code, new CatalogNodeResponseGroup(CatalogNodeResponseGroup.ResponseGroup.CatalogNodeInfo));
            if (node == null)
            {
                return NotFound();
            }

            // Passing the node's catalog and its own ID as the parent returns its direct child
            // nodes, with node info only.
            CatalogNodes nodeModels = _catalogSystem.GetCatalogNodes(node.CatalogId, node.CatalogNodeId, new CatalogNodeResponseGroup(
                    CatalogNodeResponseGroup.ResponseGroup.CatalogNodeInfo));

            if (Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return StatusCode(HttpStatusCode.NotAcceptable);
            }


            // Returns the framework's CatalogNode objects as they are, without mapping them
            // through the node factory.
            var result = new ResponseContentMessage<List<CatalogNode>>(nodeModels.CatalogNode.ToList());

            return Ok(result);
        }

        
    }
}
