/*
 * Stand-in for the commerce host's meta data: meta classes, their fields and the per-language field
 * values of catalogue objects, read from the commerce database.
 */
namespace Mediachase.MetaDataPlus.Configurator {
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Mediachase.Data.Provider;

	public enum MetaDataType {
		BigInt, Bit, Char, DateTime, Decimal, Float, Int, Money, NChar, NText, NVarChar, Real, UniqueIdentifier, SmallDateTime,
		SmallInt, SmallMoney, Text, Timestamp, TinyInt, VarChar, Variant, Numeric, Sysname, Integer, Boolean, Date, Email, URL,
		ShortString, LongString, LongHtmlString, DictionarySingleValue, EnumSingleValue, DictionaryMultiValue, EnumMultiValue, StringDictionary
	}

	/// <summary>A field is the same field (by ID) in every meta class that owns it.</summary>
	public class MetaField {
		public int Id { get; set; }
		public string Name { get; set; }
		public MetaDataType DataType { get; set; }
		public bool IsUser { get; set; }
		public List<int> OwnerMetaClassIdList { get; set; }

		public override bool Equals(object obj) {
			var other = obj as MetaField;
			return other != null && other.Id == Id;
		}

		public override int GetHashCode() {
			return Id;
		}
	}

	public class MetaClass {
		public int Id { get; set; }
		public string Name { get; set; }
		public List<MetaField> MetaFields { get; set; }

		public static MetaClass Load(MetaDataContext context, int id) {
			return Load("MetaClassId = @Key", id);
		}

		internal static MetaClass Load(string where, object key) {
			var classes = DataService.Query("SELECT MetaClassId, Name FROM MetaClass WHERE " + where, "Key", key).Rows;
			if (classes.Count == 0) {
				return null;
			}
			var id = (int)classes[0]["MetaClassId"];
			var fields = DataService.Query("SELECT F.MetaFieldId, F.Name, F.DataType, F.IsUser, (SELECT group_concat(O.MetaClassId) FROM MetaClassMetaFieldRelation O"
				+ " WHERE O.MetaFieldId = F.MetaFieldId) AS Owners FROM MetaField F INNER JOIN MetaClassMetaFieldRelation R ON R.MetaFieldId = F.MetaFieldId"
				+ " WHERE R.MetaClassId = @Id ORDER BY F.MetaFieldId", "Id", id).Rows.Cast<DataRow>();
			return new MetaClass {
				Id = id,
				Name = (string)classes[0]["Name"],
				MetaFields = fields.Select(x => new MetaField {
					Id = (int)x["MetaFieldId"], Name = (string)x["Name"], DataType = (MetaDataType)System.Enum.Parse(typeof(MetaDataType), (string)x["DataType"]),
					IsUser = (int)x["IsUser"] == 1, OwnerMetaClassIdList = ((string)x["Owners"]).Split(',').Select(int.Parse).ToList()
				}).ToList()
			};
		}
	}
}

namespace Mediachase.MetaDataPlus {
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using Mediachase.Data.Provider;
	using Mediachase.MetaDataPlus.Configurator;

	public class MetaDataContext {
		/// <summary>When set, values are read in the current UI culture's language instead of Language.</summary>
		public bool UseCurrentThreadCulture { get; set; } = true;
		public string Language { get; set; }

		public MetaDataContext Clone() {
			return (MetaDataContext)MemberwiseClone();
		}
	}

	public class MetaStringDictionary : Dictionary<string, string> { }

	/// <summary>The field values of one object in the language its context named when it was loaded; none when it has no value in that language.</summary>
	public class MetaObject {
		private readonly Hashtable _values = new Hashtable();

		public static MetaObject Load(MetaDataContext context, int objectId, string metaClassName) {
			var metaClass = MetaClass.Load("Name = @Key", metaClassName);
			if (metaClass == null) {
				return null;
			}
			var language = context.UseCurrentThreadCulture ? CultureInfo.CurrentUICulture.Name : context.Language;
			var rows = DataService.Query("SELECT MetaFieldId, DictKey, Value FROM MetaValue WHERE MetaClassId = @Class AND ObjectId = @Object"
				+ " AND Language = @Language ORDER BY rowid", "Class", metaClass.Id, "Object", objectId, "Language", language).Rows.Cast<DataRow>().ToList();
			if (rows.Count == 0) {
				return null;
			}
			var result = new MetaObject();
			foreach (var field in metaClass.MetaFields) {
				var values = rows.Where(x => (int)x["MetaFieldId"] == field.Id).ToList();
				if (field.DataType == MetaDataType.EnumMultiValue || field.DataType == MetaDataType.DictionaryMultiValue) {
					result._values[field.Name] = values.Count == 0 ? null : values.Select(x => (string)x["Value"]).ToArray();
				} else if (field.DataType == MetaDataType.StringDictionary) {
					var dictionary = new MetaStringDictionary();
					values.ForEach(x => dictionary[(string)x["DictKey"]] = (string)x["Value"]);
					result._values[field.Name] = dictionary;
				} else {
					result._values[field.Name] = values.Select(x => x["Value"] as string).FirstOrDefault();
				}
			}
			return result;
		}

		/// <summary>Field name to value: text, string[] for a multi-value field, MetaStringDictionary for a string dictionary.</summary>
		public Hashtable GetValues() {
			return _values;
		}
	}
}

namespace Mediachase.Commerce.Storage {
	using Mediachase.MetaDataPlus;
	using Mediachase.MetaDataPlus.Configurator;

	public static class MetaHelper {
		/// <summary>A field's value in its type's shape; a field without value gives null, or an empty dictionary.</summary>
		public static object GetMetaFieldValue(MetaField metaField, object value) {
			switch (metaField.DataType) {
				case MetaDataType.EnumMultiValue:
				case MetaDataType.DictionaryMultiValue:
					return value as string[];
				case MetaDataType.StringDictionary:
					return value as MetaStringDictionary ?? new MetaStringDictionary();
				default:
					return value;
			}
		}
	}
}
