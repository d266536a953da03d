/*
 * Builds Node export models for catalog categories, adding the catalog name, meta class, dates,
 * sort order and child links to the base factory's helpers. GetCatalogNodes fetches a catalog's
 * nodes and maps each one through CreateNodeModel. CreateNodeModel looks up the catalog and node
 * DTOs, copies the node's own fields, and then fills in the child links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using EPiServer;
using EPiServer.Core;
using EPiServer.Logging;
using EPiServer.ServiceLocation;
using EPiServer.Web;
using EPiServer.Web.Routing;
using Mediachase.Commerce;
using Mediachase.Commerce.Catalog;
using Mediachase.Commerce.Catalog.Dto;
using Mediachase.Commerce.Catalog.Managers;
using Mediachase.Commerce.Catalog.Objects;
using Mediachase.MetaDataPlus;
using Mediachase.MetaDataPlus.Configurator;
using PELSALIA.Framework.Models.Services;

namespace RenleRa.InDesignIntegration.ConstructionModel
{
    /// <summary>
    /// This class is for creating the node model i.e categories, Products and Variations
    /// </summary>
    public class CustomNodeModelFactory : CustomMetaDataModelFactory
    {

        private readonly MetaDataContext _metaDataContext;
        private readonly ICatalogSystem _catalogSystem;
        public CustomNodeModelFactory(MetaDataContext metaDataContext, ICatalogSystem catalogSystem, UrlResolver urlResolver) : base(urlResolver)
        {
            _metaDataContext = metaDataContext;
            _catalogSystem = catalogSystem;
        }

        /// <summary>
        /// Gets a list of node models for a catalogId following the language parameter
        /// </summary>
        public List<Node> GetCatalogNodes(int catalogId, string languageCode)
        {
            // Each returned node is converted on its own, so every node costs one catalog DTO
            // lookup and one node DTO lookup.
            return _catalogSystem.GetCatalogNodes(catalogId, 0, new CatalogNodeResponseGroup(CatalogNodeResponseGroup.ResponseGroup.CatalogNodeFull)).CatalogNode.Select(x => CreateNodeModel(x, languageCode)).ToList();
        }

        /// <summary>
        /// Create a node model from a CatalogNode object
        /// </summary>
        public Node CreateNodeModel(CatalogNode node, string language)
       {
            var model = new Node();

            // The catalog name comes from the first catalog row; a null DTO or an empty table
            // leaves Catalog unset.
            var catalogDto = _catalogSystem.GetCatalogDto(node.CatalogId);
            if (catalogDto != null)
            {
                if (catalogDto.Catalog.Count > 0)
                {
                    model.Catalog = catalogDto.Catalog.First().Name;
                }
            }


            // The meta class id and the sort order both come from the first row of the node's DTO
            // rather than from the CatalogNode object.
            var catalogNodeDto = _catalogSystem.GetCatalogNodeDto(node.CatalogNodeId);
            var metaClass = MetaClass.Load(_metaDataContext, catalogNodeDto.CatalogNode.First().MetaClassId);
            if (metaClass != null)
            {
                model.MetaClass = metaClass.Name;
            }


            model.Code = node.ID;
            model.EndDate = node.EndDate;
            model.IsActive = node.IsActive;
            model.Name = node.Name;
            model.StartDate = node.StartDate;

            model.SortOrder = catalogNodeDto.CatalogNode.First().SortOrder;

            InitializeCollections(model, node, language, metaClass, catalogDto);

            return model;
        }

        /// <summary>
        /// Initialize the child nodes
        /// </summary>
        private void InitializeCollections(Node model, CatalogNode node, string language, MetaClass metaClass, CatalogDto catalog)
        {
            // Nodes without children keep Children unset rather than getting an empty list. Each
            // child link points at the commerce node path, e.g. ID shoes gives
            // /episerverapi/commerce/nodes/shoes. Each link also carries the child's Code and an
            // optional thumbnail Image.
            if (node.Children != null && node.Children.CatalogNode.Length > 0)
            {
                model.Children = node.Children.CatalogNode.Select(x => new ResourceLink
                {
                    Title = x.Name,
                    Href = String.Format("/episerverapi/commerce/nodes/{0}", x.ID),
                    Type = "CatalogNode",
                    Properties = GetProperties(x)
                }).ToList();

            }
        }
   }
}
