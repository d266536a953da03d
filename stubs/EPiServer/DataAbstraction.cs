/*
 * Stand-in for the host's content types: each catalogue meta class is the content type of the same
 * ID, its meta fields are the property definitions, and the site's typed class for the meta class
 * (registered by the host, see ContentTypeModelRepository.RegisterModels) carries the properties'
 * attributes.
 */
namespace EPiServer.DataAbstraction {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using EPiServer.DataAbstraction.RuntimeModel;
	using EPiServer.ServiceLocation;
	using HostStubs;

	public class ContentType {
		/// <summary>The site's typed class, or null when the site declares none.</summary>
		public Type ModelType { get; set; }
		public IList<PropertyDefinition> PropertyDefinitions { get; set; }
	}

	public class PropertyDefinition {
		public string Name { get; set; }
		public int ContentTypeID { get; set; }

		public PropertyDefinition CreateWritableClone() {
			return (PropertyDefinition)MemberwiseClone();
		}
	}

	public interface IContentTypeRepository {
		/// <summary>By ID (as text) or by name; null when there is none.</summary>
		ContentType Load(string idOrName);
	}

	public interface IPropertyDefinitionRepository {
		IList<PropertyDefinition> List(int contentTypeId);
	}

	[ServiceConfiguration(typeof(IContentTypeRepository))]
	public class ContentTypeRepository : IContentTypeRepository {
		public ContentType Load(string idOrName) {
			var row = HostSql.Query("SELECT MetaClassId, Name FROM MetaClass WHERE CAST(MetaClassId AS TEXT) = @key OR Name = @key", "@key", idOrName).FirstOrDefault();
			if (row == null) {
				return null;
			}
			var id = Convert.ToInt32(row[0]);
			return new ContentType {
				ModelType = ContentTypeModelRepository.ModelTypeOf((string)row[1]),
				PropertyDefinitions = ServiceLocator.Current.GetInstance<IPropertyDefinitionRepository>().List(id)
			};
		}
	}

	[ServiceConfiguration(typeof(IPropertyDefinitionRepository))]
	public class PropertyDefinitionRepository : IPropertyDefinitionRepository {
		public IList<PropertyDefinition> List(int contentTypeId) {
			return HostSql.Query("SELECT F.Name FROM MetaClassMetaFieldRelation R INNER JOIN MetaField F ON F.MetaFieldId = R.MetaFieldId WHERE R.MetaClassId = @id ORDER BY F.MetaFieldId",
				"@id", contentTypeId).Select(x => new PropertyDefinition { Name = (string)x[0], ContentTypeID = contentTypeId }).ToList();
		}
	}
}

namespace EPiServer.DataAbstraction.RuntimeModel {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using EPiServer.Commerce.Catalog.DataAnnotations;
	using EPiServer.ServiceLocation;

	public class ContentTypeModelRepository {
		private static readonly Dictionary<string, Type> Models = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Registers the site's [CatalogContentType] classes of an assembly by their meta class name.</summary>
		public static void RegisterModels(Assembly assembly) {
			foreach (var type in assembly.GetTypes()) {
				var attribute = type.GetCustomAttribute<CatalogContentTypeAttribute>(false);
				if (attribute != null) {
					lock (Models) {
						Models[attribute.MetaClassName] = type;
					}
				}
			}
		}

		internal static Type ModelTypeOf(string metaClassName) {
			Type type;
			lock (Models) {
				return metaClassName != null && Models.TryGetValue(metaClassName, out type) ? type : null;
			}
		}

		/// <summary>The typed class's property of the definition's name, or null when there is none.</summary>
		public PropertyDefinitionModel GetPropertyModel(int contentTypeId, PropertyDefinition propertyDefinition) {
			var contentType = ServiceLocator.Current.GetInstance<IContentTypeRepository>().Load(contentTypeId.ToString());
			var property = contentType == null || contentType.ModelType == null ? null : contentType.ModelType.GetProperty(propertyDefinition.Name);
			return property == null ? null : new PropertyDefinitionModel { Attributes = new AttributeSet(property.GetCustomAttributes(true).OfType<Attribute>()) };
		}
	}

	public class PropertyDefinitionModel {
		public AttributeSet Attributes { get; set; }
	}

	public class AttributeSet {
		private readonly List<Attribute> _attributes;

		public AttributeSet(IEnumerable<Attribute> attributes) {
			_attributes = attributes.ToList();
		}

		/// <summary>True when exactly one attribute is a T.</summary>
		public bool TryGetSingleAttribute<T>(out T attribute) where T : Attribute {
			var found = _attributes.OfType<T>().ToList();
			attribute = found.Count == 1 ? found[0] : null;
			return found.Count == 1;
		}
	}
}
