/*
 * Exposes HTTPS endpoints under the nisapi prefix that return commerce catalogs, catalog nodes and
 * catalog entries as service models, plus one endpoint that attaches a media file's URL to a
 * purchase order as a note. The entry endpoints first get a list of numeric entry ids from a
 * paging stored procedure, from a hand-built paged SQL query, or from ids parsed out of request
 * text. They then load those entries through the catalog system and convert each one with the
 * shared entry model factory in the request language. When an Expression header is present,
 * filtering and paging are done in memory by ExpressionUtil instead of in the database. The
 * language comes from the Accept-Language header, and most catalog endpoints reject requests that
 * carry more than one value.
 */
using EPiServer;
using EPiServer.Commerce.Catalog.ContentTypes;
using EPiServer.Commerce.Order;
using EPiServer.Core;
using EPiServer.ServiceApi.Configuration;
using EPiServer.ServiceApi.Util;
using EPiServer.ServiceLocation;
using EPiServer.Web.Routing;
using Mediachase.Commerce;
using Mediachase.Commerce.Catalog;
using Mediachase.Commerce.Catalog.Data;
using Mediachase.Commerce.Catalog.Managers;
using Mediachase.Commerce.Catalog.Objects;
using Mediachase.Commerce.Core;
using Mediachase.Commerce.Orders;
using Mediachase.Commerce.Pricing;
using Mediachase.Data.Provider;
using Mediachase.MetaDataPlus;
using Mediachase.MetaDataPlus.Configurator;
using PELSALIA.Framework.Models;
using PELSALIA.Framework.Models.Services;
using PELSALIA.Framework.Utils;
using PELSALIAJoinCMS.InDesignIntegration.Filter;
using RenleRa.InDesignIntegration;
using RenleRa.InDesignIntegration.ConstructionModel;
using RenleRa.InDesignIntegration.Expression;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Entries = PELSALIA.Framework.Models.Services.Entries;

namespace RenleRa.InDesignIntegration.Controllers
{
    /// <summary>
    /// Provides API for catalog methods provided by commerce manager.
    /// </summary>
    [RoutePrefix("nisapi")]
    [RequireHttps]
    [AddonVersionFilter]
    public class IDCatalogController : ApiController
    {
        /// <summary>
        /// Static, so one logger serves every instance of the controller.
        /// </summary>
        private static readonly ApiCallLogger _logger = new ApiCallLogger(typeof(IDCatalogController));
        /// <summary>
        /// Resolved from the service locator in the constructor and used for catalog lookups, node
        /// lookups and loading entries by id.
        /// </summary>
        private readonly ICatalogSystem _catalogSystem;
        /// <summary>
        /// Turns catalog entry rows into service Entry models for a given language; every action
        /// here that returns entries converts them through this one instance.
        /// </summary>
        private readonly CustomEntryModelFactory _entryModelFactory;

        /// <summary>
        /// Services are pulled from the global ServiceLocator during construction rather than
        /// received as constructor arguments.
        /// </summary>
        public IDCatalogController()
        {
            _logger.Debug(string.Format("Constructing {0}.", typeof(IDCatalogController).AssemblyQualifiedName));
            this._catalogSystem = ServiceLocator.Current.GetInstance<ICatalogSystem>();
            // Must run after _catalogSystem is assigned, because that field is handed to the
            // factory together with the catalog metadata context, price detail service, reference
            // converter and URL resolver.
            _entryModelFactory = new CustomEntryModelFactory(this._catalogSystem, CatalogContext.MetaDataContext, ServiceLocator.Current.GetInstance<IPriceDetailService>(), ServiceLocator.Current.GetInstance<ReferenceConverter>(), ServiceLocator.Current.GetInstance<UrlResolver>());
        }

        /// <summary>
        /// A Get method to get entries by catalog name
        /// </summary>
        /// <param name="catalogName">The name of the catalog<see cref="System.String"/></param>
        /// <param name="startPage">The start page<see cref="int"/></param>
        /// <param name="pageSize">The page size<see cref="int"/></param>
        /// <param name="sortBy">The sortBy<see cref="string"/></param>
        /// <param name="sortAsc">The sortAsc<see cref="bool"/></param>
        /// <returns>The <see cref="IHttpActionResult"/></returns>
        [HttpGet]
        [Route("{version}/commerce/catalogs/{catalogName}/entries/{startPage:int}/{pageSize:int}/{sortBy}/{sortAsc:bool}", Name = "GetCatalogEntriesForID")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        public IHttpActionResult GetCatalogEntriesForID(string catalogName, int startPage, int pageSize, string sortBy, bool sortAsc)
        {
            _logger.LogGet(nameof(GetCatalogEntriesForID), this.Request, catalogName);

            var expression = "";
            var isExpressionFilter = false;
            IEnumerable<string> values = new List<string>();
            // The Expression header is optional and only its first value is used, decoded with
            // NamingUtils.UTF32ToString. A header that is absent or decodes to an empty string
            // leaves filtering off, so the stored procedure's paging is used directly.
            if (this.Request.Headers.TryGetValues("Expression", out values))
            {
                expression = values.FirstOrDefault();
                expression = NamingUtils.UTF32ToString(expression);
            }
            if (!string.IsNullOrEmpty(expression))
            {
                isExpressionFilter = true;
            }
            // Runs after the headers are read but before any database work; the route constraints
            // already force startPage, pageSize and sortAsc to parse as int and bool.
            if (!this.ModelState.IsValid)
            {
                return BadRequest(this.ModelState);
            }

            var catalogDto = this._catalogSystem.GetCatalogDto();
            // The name match ignores case using the invariant culture. An unknown catalog returns
            // 404 before the language header is checked, so such a request gets 404 even when it
            // carries several languages.
            var catalogRow = catalogDto.Catalog.FirstOrDefault(x => x.Name.Equals(catalogName, StringComparison.InvariantCultureIgnoreCase));

            if (catalogRow == null)
            {
                return this.NotFound();
            }

            // More than one Accept-Language value is rejected with 406 Not Acceptable; with no
            // value at all, an empty language string is passed to the model factory.
            if (base.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }

            var language = this.Request.Headers.AcceptLanguage.Count == 1
                    ? this.Request.Headers.AcceptLanguage.First().Value
                    : string.Empty;

            // Starts empty, so a catalog with no matching entries still returns 200 with an empty
            // result.
            var entries = new Entries();
            IList<int> entryIds = new List<int>();
            int totalRecords = 0;
            // With a filter, paging has to happen after filtering, so every id is loaded. The
            // first call asks for a one-row page only to learn totalRecords, and the second uses
            // that total as the page size. Example: 230 entries gives totalRecords 230, and the
            // second call loads page 1 with size 230.
            if (isExpressionFilter)
            {
                LoadByPaging(catalogName, 1, 1, sortBy, sortAsc, out totalRecords);
                entryIds = LoadByPaging(catalogName, 1, totalRecords, sortBy, sortAsc, out totalRecords);
            }
            else
            {
                // Without a filter the stored procedure does the paging, and totalRecords is its
                // unfiltered count.
                entryIds = LoadByPaging(catalogName, startPage, pageSize, sortBy, sortAsc, out totalRecords);
            }

            // When no ids come back, the response holds an Entries object with its default totals.
            if (entryIds.Count > 0)
            {
                // CatalogEntryFull asks the catalog system for complete entry data; results may
                // come from the catalog cache for the configured collection timeout.
                var responseGroup = CatalogEntryResponseGroup.ResponseGroup.CatalogEntryFull;
                var entryResults = this._catalogSystem.GetCatalogEntries(entryIds.ToArray(),
                                   true,
                                   CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout,
                                   new CatalogEntryResponseGroup(responseGroup))
                               .Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();
                ExpressionUtil expressUtil = new ExpressionUtil();
                if (isExpressionFilter)
                {
                    // FilterEntry receives the whole list and returns only the requested page; its
                    // out value overwrites the unfiltered totalRecords from the stored procedure.
                    entries.EntryResults = expressUtil.FilterEntry(entryResults, expression, startPage, pageSize, out totalRecords);
                }
                else
                {
                    entries.EntryResults = entryResults;
                }
                entries.TotalCount = totalRecords;
                // Pages round up: 45 records with pageSize 20 gives ceiling(2.25) = 3. pageSize
                // must be non-zero here, because decimal division by zero throws.
                entries.TotalPages = (int)Math.Ceiling((decimal)totalRecords / pageSize);
            }

            return this.Ok(new ResponseContentMessage<Entries>(entries));
        }

        /// <summary>
        /// A Get method to get a single entry by entry id
        /// </summary>
        /// <param name="entryid">The id of the entry<see cref="string"/></param>
        /// <returns>The <see cref="IHttpActionResult"/></returns>
        [HttpGet]
        [Route("{version}/commerce/entry/{entryid}", Name = "GetEntry")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<PELSALIA.Framework.Models.Services.Entry>))]
        public IHttpActionResult GetEntry(string entryid)
        {
            _logger.LogGet(nameof(GetEntry), this.Request, entryid);

            // Unlike the catalog endpoints, several Accept-Language values are not rejected here;
            // any count other than one gives an empty language.
            var language = this.Request.Headers.AcceptLanguage.Count == 1
                   ? this.Request.Headers.AcceptLanguage.First().Value
                   : string.Empty;

            var catalogEntryIds = new List<int>();

            //解析entryIdStr
            string[] entryIds = entryid.Split('_');
            // The id must have exactly two underscore-separated parts, and only the second is
            // used: "x_42" loads entry 42. Any other part count returns 404. Convert.ToInt32
            // throws a FormatException if the second part is not numeric.
            if(entryIds.Length == 2)
            {
                catalogEntryIds.Add(Convert.ToInt32(entryIds[1]));
                if (catalogEntryIds.Count > 0)
                {
                    var responseGroup = CatalogEntryResponseGroup.ResponseGroup.CatalogEntryFull;
                    var entryResults = this._catalogSystem.GetCatalogEntries(catalogEntryIds.ToArray(), true, CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout,
                                     new CatalogEntryResponseGroup(responseGroup))
                                     .Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();
                    // An id that matches no entry gives an empty list and falls through to 404;
                    // otherwise only the first converted entry is returned.
                    if (entryResults.Count > 0)
                    {
                        return this.Ok(new ResponseContentMessage<PELSALIA.Framework.Models.Services.Entry>(entryResults[0]));
                    }
                }
            }

            return this.NotFound();
        }

        /// <summary>
        /// A Get method to get a list of entries
        /// </summary>
        /// <returns>The <see cref="IHttpActionResult"/></returns>
        [HttpGet]
        [Route("{version}/commerce/entries", Name = "GetEntries")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        public IHttpActionResult GetEntries()
        {
            _logger.LogGet(nameof(GetEntries), this.Request);

            var language = this.Request.Headers.AcceptLanguage.Count == 1
                   ? this.Request.Headers.AcceptLanguage.First().Value
                   : string.Empty;

            var entryIdList = "";
            IEnumerable<string> values = new List<string>();
            // Ids come from the EntryIdList header, and only its first value is read. When the
            // header is missing, the empty string splits into one empty piece, which is skipped,
            // so no ids are collected.
            if (this.Request.Headers.TryGetValues("EntryIdList", out values))
            {
                entryIdList = values.FirstOrDefault();
            }
            var expression = "";
            var isExpressionFilter = false;
            if (this.Request.Headers.TryGetValues("Expression", out values))
            {
                expression = values.FirstOrDefault();
                expression = NamingUtils.UTF32ToString(expression);
            }
            if (!string.IsNullOrEmpty(expression))
            {
                isExpressionFilter = true;
            }

            var catalogEntryIds = new List<int>();

            //解析entryIdStr
            string[] entryIdArray = entryIdList.Split(';');
            foreach (string entryIdStr in entryIdArray)
            {
                string[] entryIds = entryIdStr.Split('_');
                if (entryIds.Length == 2)
                {
                    catalogEntryIds.Add(Convert.ToInt32(entryIds[1]));
                }
            }

            var responseGroup = CatalogEntryResponseGroup.ResponseGroup.CatalogEntryFull;
            List<PELSALIA.Framework.Models.Services.Entry> entryResults = this._catalogSystem.GetCatalogEntries(catalogEntryIds.ToArray(), true, CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout,
                             new CatalogEntryResponseGroup(responseGroup))
                             .Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();

            var entries = new Entries();
            if (isExpressionFilter)
            {
                ExpressionUtil expressUtil = new ExpressionUtil();
                var totalRecords = 0;
                // Asks for page 1 with a page size equal to the number of loaded entries, so every
                // match is returned unpaged; the out total is not used afterwards.
                entries.EntryResults = expressUtil.FilterEntry(entryResults, expression, 1, entryResults.Count, out totalRecords);
            }
            else
            {
                entries.EntryResults = entryResults;
            }
            // TotalCount is the number of entries actually returned, and TotalPages is fixed at 1
            // because this endpoint applies no paging.
            entries.TotalCount = entries.EntryResults.Count();
            entries.TotalPages = 1;

            return this.Ok(new ResponseContentMessage<Entries>(entries));
        }

        [HttpGet]
        [Route("{version}/commerce/catalog/{code}/products/{startPage:int}/{pageSize:int}/{sortBy}/{sortAsc:bool}", Name = "GetProductsByCatalogCode")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<Entries>))]
        public IHttpActionResult GetProductsByCatalogCode(string code, int startPage, int pageSize, string sortBy, bool sortAsc)
        {
            _logger.LogGet(nameof(GetProductsByCatalogCode), this.Request, code);

            if (!this.ModelState.IsValid)
            {
                return BadRequest(this.ModelState);
            }

            if (this.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }

            var language = this.Request.Headers.AcceptLanguage.Count == 1
                    ? this.Request.Headers.AcceptLanguage.First().Value
                    : string.Empty;

            var entries = new Entries();
            IList<int> entryIds = new List<int>();
            int totalRecords = 0;
            // Paging, sorting and the total all come from the SQL built in
            // LoadProductIdsByPagingSQL; the route's code value is matched against the catalog
            // name.
            entryIds = LoadProductIdsByPagingSQL(code, startPage, pageSize, sortBy, sortAsc, out totalRecords);

            if (entryIds.Count > 0)
            {
                // Requests CatalogEntryMedium instead of the full group used by the other entry
                // endpoints, so these models are built from a smaller set of entry data.
                var responseGroup = CatalogEntryResponseGroup.ResponseGroup.CatalogEntryMedium;
                var entryResults = this._catalogSystem.GetCatalogEntries(entryIds.ToArray(),
                                   true,
                                   CatalogConfiguration.Instance.Cache.CatalogCollectionTimeout,
                                   new CatalogEntryResponseGroup(responseGroup))
                               .Entry.Select(x => _entryModelFactory.CreateEntryModel(x, language)).ToList();

                entries.EntryResults = entryResults;
                entries.TotalCount = totalRecords;
                entries.TotalPages = (int)Math.Ceiling((decimal)totalRecords / pageSize);
            }

            return this.Ok(new ResponseContentMessage<Entries>(entries));
        }

        /// <summary>
        /// Loads one page of ids for active products in the named catalog that have no
        /// NodeEntryRelation row, and reports how many such products exist in total. Rows are
        /// numbered in sortBy order, and the page is chosen by a range of row numbers.
        /// </summary>
        private IList<int> LoadProductIdsByPagingSQL(string catalogName, int startPage, int pageSize, string sortBy, bool sortAsc, out int totalRecords)
        {
            var idTable = new List<int>();
            totalRecords = 0;

            DataCommand command = CatalogDataHelper.CreateDataCommand();
            command.CommandType = CommandType.Text;

            // Row numbers are 1-based and inclusive: startPage 3 with pageSize 20 gives rows 41 to
            // 60. A startPage of 0 gives -19 to 0, and negative pages give ranges below 1, so both
            // match nothing.
            int startPageNo = (startPage - 1) * pageSize + 1;
            int endPageNo = startPage * pageSize;
            // sortBy is written into the SQL text as a bracketed CatalogEntry column name, with
            // each ] doubled so the value stays inside the brackets; SQL parameters cannot name a
            // column. A value that is not a column of CatalogEntry makes the query fail.
            string cmdText = "WITH entries AS (SELECT N.CatalogEntryId, ROW_NUMBER() OVER(ORDER BY N.[" + sortBy.Replace("]", "]]") + "]";

            if (!sortAsc)
            {
                cmdText += " DESC";
            }
            // COUNT(...) OVER() is computed before the row-number filter, so every returned row
            // carries the total of all matching products, not just the page size.
            cmdText += ") as intRow, COUNT(CatalogEntryId) OVER() AS totalRecords FROM CatalogEntry  N  INNER JOIN [Catalog] C ON N.CatalogId = C.CatalogId  LEFT JOIN cls_Organization OG ON (OG.OrganizationId = C.Owner)  WHERE C.[Name] = @CatalogName AND N.ClassTypeId = 'Product' AND NOT EXISTS(SELECT * FROM NodeEntryRelation R WHERE N.CatalogEntryId = R.CatalogEntryId) AND N.IsActive = 1) SELECT CatalogEntryId, totalRecords FROM entries WHERE intRow BETWEEN " + startPageNo + " AND " + endPageNo;

            command.CommandText = cmdText;

            DataParameters prms = new DataParameters();
            // The catalog name goes in as an NVarChar parameter instead of into the SQL text.
            prms.Add(new DataParameter("CatalogName", catalogName, DataParameterType.NVarChar));
            command.Parameters = prms;

            // Load a reader.
            DataResult result = DataService.LoadReader(command);

            using (IDataReader reader = result.DataReader)
            {
                // totalRecords is overwritten with the same value on each row. If the page lies
                // past the last row, no rows are read, and it stays 0 even when matching products
                // exist.
                while (reader.Read())
                {
                    idTable.Add((int)reader["CatalogEntryId"]);
                    totalRecords = (int)reader["totalRecords"];
                }
            }

            return idTable;
        }

        /// <summary>
        /// Same contract as LoadProductIdsByPagingSQL, but the ecf_CatalogEntry_CatalogName_Paging
        /// stored procedure does the work, receiving paging and sorting as parameters with
        /// ReturnInactive set to false. No product-type or node-relation condition is added in this
        /// code.
        /// </summary>
        private IList<int> LoadByPaging(string catalogName, int startPage, int pageSize, string sortBy, bool sortAsc, out int totalRecords)
        {
            var idTable = new List<int>();
            totalRecords = 0;

            DataCommand command = CatalogDataHelper.CreateDataCommand();
            command.CommandText = "ecf_CatalogEntry_CatalogName_Paging";

            DataParameters prms = new DataParameters();
            prms.Add(new DataParameter("CatalogName", catalogName, DataParameterType.NChar));
            prms.Add(new DataParameter("StartPage", startPage, DataParameterType.Int));
            prms.Add(new DataParameter("PageSize", pageSize, DataParameterType.Int));
            prms.Add(new DataParameter("SortBy", sortBy, DataParameterType.NChar));
            prms.Add(new DataParameter("SortAsc", sortAsc, DataParameterType.Bit));
            prms.Add(new DataParameter("ReturnInactive", false, DataParameterType.Bit));

            command.Parameters = prms;

            // Load a reader.
            DataResult result = DataService.LoadReader(command);

            using (IDataReader reader = result.DataReader)
            {
                while (reader.Read())
                {
                    idTable.Add((int)reader["CatalogEntryId"]);
                    // The total is read from the intTotalHits column on each row; with no rows it
                    // stays 0.
                    totalRecords = (int)reader["intTotalHits"];
                }
            }

            return idTable;
        }

        [HttpGet]
        [Route("{version}/commerce/catalogs/{catalogname}/subnodes", Name = "GetCatalogSubNodesForID")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<List<Mediachase.Commerce.Catalog.Objects.CatalogNode>>))]
        public IHttpActionResult GetCatalogSubNodesForID(string catalogname)
        {
            _logger.LogGet(nameof(GetCatalogSubNodesForID), this.Request, catalogname);

            if (!this.ModelState.IsValid)
            {
                return BadRequest(this.ModelState);
            }

            // As in the entry endpoint, more than one Accept-Language value gets 406.
            if (base.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }            
            var language = this.Request.Headers.AcceptLanguage.Count == 1
                    ? this.Request.Headers.AcceptLanguage.First().Value
                    : string.Empty;

            //获取所有的根节点
            CatalogNodes catNodes = _catalogSystem.GetCatalogNodes(catalogname, new CatalogNodeResponseGroup(CatalogNodeResponseGroup.ResponseGroup.CatalogNodeList));

            if (base.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }
            // The node objects from the catalog system are returned as loaded, not mapped to
            // service models as entries are.
            return this.Ok(new ResponseContentMessage<List<Mediachase.Commerce.Catalog.Objects.CatalogNode>>(catNodes.CatalogNode.ToList()));
        }

        [HttpGet]
        [Route("{version}/commerce/catalogs/catalogs", Name = "GetAllCatalogs")]
        [AuthorizePermission("EPiServerServiceApi", "ReadAccess")]
        [ResponseType(typeof(ResponseContentMessage<List<PELSALIA.Framework.Models.Services.Catalog>>))]
        public IHttpActionResult GetAllCatalogs()
        {
            if (!this.ModelState.IsValid)
            {
                return BadRequest(this.ModelState);
            }

            if (base.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }
            var language = this.Request.Headers.AcceptLanguage.Count == 1
                    ? this.Request.Headers.AcceptLanguage.First().Value
                    : string.Empty;

            // Reads catalogs through CatalogContext.Current instead of _catalogSystem. Each row is
            // copied into a service Catalog model one field at a time, so only the nine fields set
            // below appear in the response.
            var catalogDto = CatalogContext.Current.GetCatalogDto();
            var catalogs = new List<PELSALIA.Framework.Models.Services.Catalog>();
            foreach (var catalogRow in catalogDto.Catalog)
            {
                var modelCatalog = new PELSALIA.Framework.Models.Services.Catalog();
                modelCatalog.EndDate = catalogRow.EndDate;
                modelCatalog.StartDate = catalogRow.StartDate;
                modelCatalog.IsActive = catalogRow.IsActive;
                modelCatalog.IsPrimary = catalogRow.IsPrimary;
                modelCatalog.SortOrder = catalogRow.SortOrder;
                modelCatalog.Name = catalogRow.Name;
                modelCatalog.DefaultCurrency = catalogRow.DefaultCurrency;
                modelCatalog.DefaultLanguage = catalogRow.DefaultLanguage;
                modelCatalog.WeightBase = catalogRow.WeightBase;
                catalogs.Add(modelCatalog);
            }

            if (base.Request.Headers.AcceptLanguage.Count > 1)
            {
                _logger.Warning("More than one language was in accept header for get entries method");
                return this.StatusCode(HttpStatusCode.NotAcceptable);
            }

            return this.Ok(new ResponseContentMessage<List<PELSALIA.Framework.Models.Services.Catalog>>(catalogs));
        }

        /// <summary>
        /// 打印品物件绑定到Order
        /// </summary>
        [HttpGet]
        [Route("{version}/commerce/bindingPrintToOrder/{orderId}/{printParentId}/{printFileName}", Name = "BindingPrintToOrder")]
        [AuthorizePermission("EPiServerServiceApi", "WriteAccess")]
        public IHttpActionResult BindingPrintToOrder(string orderId, string printParentId, string printFileName)
        {
            _logger.LogPut(nameof(BindingPrintToOrder), Request);

            // printParentId uses the same prefix_id form as entry ids: "x_17" gives content id 17
            // for the folder holding the print file. Anything other than two parts returns 400.
            string[] ids = printParentId.Split('_');
            if(ids.Length != 2)
            {
                _logger.Warning("OrderId was invalid for " + nameof(BindingPrintToOrder) + " method");
                return StatusCode(HttpStatusCode.BadRequest);
            }

            int orderIdInt = 0, parentIdInt = 0;
            // Returns 400 unless orderId parses as an int order group id, the second part of
            // printParentId parses as an int, and printFileName is non-empty. int.TryParse means
            // bad numbers give 400 rather than an exception.
            if (!int.TryParse(orderId, out orderIdInt) || !int.TryParse(ids[1], out parentIdInt) || string.IsNullOrEmpty(printFileName))
            {
                _logger.Warning("OrderId was invalid for " + nameof(BindingPrintToOrder) + " method");
                return StatusCode(HttpStatusCode.BadRequest);
            }

            var printFolderRef = new ContentReference(parentIdInt);
            IContentRepository contentRepository = ServiceLocator.Current.GetInstance<IContentRepository>();
            // Searches only the folder's direct media children for an exact, case-sensitive name
            // match; SingleOrDefault throws InvalidOperationException if two children share the
            // name.
            var recomFile = contentRepository.GetChildren<MediaData>(printFolderRef).SingleOrDefault(c => c.Name == printFileName);

            if (recomFile == null)
            {
                _logger.Warning("PrintFile was not found for " + nameof(BindingPrintToOrder) + " method");
                return StatusCode(HttpStatusCode.NotFound);
            }

            // The file is checked first, so a missing file is reported as 404 even when the order
            // does not exist either.
            IPurchaseOrder order = PurchaseOrder.LoadByOrderGroupId(orderIdInt);

            if (order == null)
            {
                _logger.Warning("OrderGroup was not found for " + nameof(BindingPrintToOrder) + " method");
                return StatusCode(HttpStatusCode.NotFound);
            }

            // The file URL is resolved from its content link, converted from internal to external
            // form, then made absolute using the site settings, so the note holds a complete link.
            UrlBuilder url = new UrlBuilder(UrlResolver.Current.GetUrl(recomFile.ContentLink));
            EPiServer.Global.UrlRewriteProvider.ConvertToExternal(url, null, Encoding.UTF8);
            var returnUrl = UriSupport.AbsoluteUrlBySettings(url.ToString());

            IOrderGroupFactory factory = ServiceLocator.Current.GetInstance<IOrderGroupFactory>();
            IOrderRepository orderRepository = ServiceLocator.Current.GetInstance<IOrderRepository>();
            // The note is created as a System note with the server's local time, the file URL as
            // its detail and a fixed title. Nothing is stored until orderRepository.Save, and each
            // call adds one more note to the order.
            var orderNote = factory.CreateOrderNote(order);
            orderNote.Type = OrderNoteTypes.System.ToString();
            orderNote.Created = DateTime.Now;
            orderNote.Detail = returnUrl;
            orderNote.Title = "PELSALIA_RecommendationFile";
            order.Notes.Add(orderNote);
            orderRepository.Save(order);
            
            // Returns 200 with no body.
            return Ok();
        }
    }
}
