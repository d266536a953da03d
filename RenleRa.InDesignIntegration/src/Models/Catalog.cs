/*
 * The catalogue and node models that the routes answer as JSON.
 */
using System;
using System.Collections.Generic;

namespace PELSALIA.Framework.Models.Services
{
    /// <summary>
    /// StartDate and EndDate are non-nullable, so an unset date stays DateTime.MinValue.
    /// </summary>
    public class Catalog
    {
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

    public class Node
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Catalog { get; set; }
        public string MetaClass { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsActive { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null until it is assigned.
        /// </summary>
        public List<ResourceLink> Children { get; set; }
    }
}
