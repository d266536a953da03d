/*
 * Stand-in for the commerce host's data provider: runs a command's SQL text, or the .sql file named by a
 * stored procedure command, on the SQLite commerce database and hands back every result set.
 */
namespace Mediachase.Data.Provider {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.IO;
	using System.Linq;
	using Mono.Data.Sqlite;

	public enum DataParameterType { Bit, Guid, Int, Int32, NChar, NVarChar }

	public class DataParameter {
		public DataParameter(string name, object value, DataParameterType type) {
			Name = name;
			Value = value;
		}

		public string Name { get; set; }
		public object Value { get; set; }
	}

	public class DataParameters : List<DataParameter> { }

	public class DataCommand {
		public CommandType CommandType { get; set; } = CommandType.StoredProcedure;
		public string CommandText { get; set; }
		public DataParameters Parameters { get; set; } = new DataParameters();
	}

	public class DataResult {
		public IDataReader DataReader { get; set; }
		public DataSet DataSet { get; set; }
	}

	public static class DataService {
		public static DataResult LoadReader(DataCommand command) {
			return new DataResult { DataReader = LoadDataSet(command).DataSet.CreateDataReader() };
		}

		/// <summary>
		/// Reads every result set into a table. SQLite's 64-bit integers come back as Int32, the type the
		/// host's database gives for int columns, COUNT and ROW_NUMBER.
		/// </summary>
		public static DataResult LoadDataSet(DataCommand command) {
			var sql = command.CommandType == CommandType.StoredProcedure
				? File.ReadAllText(Path.Combine(CommerceDatabase.SqlFolder, command.CommandText + ".sql"))
				: command.CommandText;
			var dataSet = new DataSet();
			using (var connection = CommerceDatabase.Open())
			using (var sqlCommand = new SqliteCommand(sql, connection)) {
				foreach (var parameter in command.Parameters ?? new DataParameters()) {
					sqlCommand.Parameters.AddWithValue("@" + parameter.Name, ToDbValue(parameter.Value));
				}
				using (var reader = sqlCommand.ExecuteReader()) {
					do {
						var rows = new List<object[]>();
						while (reader.Read()) {
							var values = new object[reader.FieldCount];
							reader.GetValues(values);
							rows.Add(values);
						}
						var table = dataSet.Tables.Add();
						for (var i = 0; i < reader.FieldCount; i++) {
							var first = rows.Select(x => x[i]).FirstOrDefault(x => x != null && x != DBNull.Value);
							var type = first != null ? first.GetType() : typeof(object);
							table.Columns.Add(reader.GetName(i), type == typeof(long) ? typeof(int) : type);
						}
						foreach (var values in rows) {
							table.Rows.Add(values.Select(x => x is long ? (object)Convert.ToInt32(x) : x).ToArray());
						}
					} while (reader.NextResult());
				}
			}
			return new DataResult { DataSet = dataSet };
		}

		/// <summary>Runs SQL text with @name parameters given as name, value pairs; the first result set.</summary>
		internal static DataTable Query(string sql, params object[] nameValues) {
			var parameters = new DataParameters();
			for (var i = 0; i < nameValues.Length; i += 2) {
				parameters.Add(new DataParameter((string)nameValues[i], nameValues[i + 1], DataParameterType.NVarChar));
			}
			return LoadDataSet(new DataCommand { CommandType = CommandType.Text, CommandText = sql, Parameters = parameters }).DataSet.Tables[0];
		}

		/// <summary>Guids as lowercase text, dates as ISO text, booleans as 0/1.</summary>
		internal static object ToDbValue(object value) {
			if (value == null) {
				return DBNull.Value;
			}
			if (value is Guid) {
				return ((Guid)value).ToString("D");
			}
			if (value is DateTime) {
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			}
			if (value is bool) {
				return (bool)value ? 1 : 0;
			}
			return value;
		}
	}
}

namespace Mediachase.Commerce.Catalog.Data {
	using Mediachase.Data.Provider;

	public static class CatalogDataHelper {
		public static DataCommand CreateDataCommand() {
			return new DataCommand();
		}
	}
}
