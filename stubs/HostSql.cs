/*
 * Stand-in plumbing for the host stand-ins (content, pricing, markets, orders): runs SQL with
 * named parameters on the commerce database and hands back plain rows.
 */
namespace HostStubs {
	using System;
	using System.Collections.Generic;
	using Mediachase.Data.Provider;
	using Mono.Data.Sqlite;

	internal static class HostSql {
		/// <summary>Rows of a query; args are name/value pairs, e.g. "@id", 5.</summary>
		public static List<object[]> Query(string sql, params object[] args) {
			var rows = new List<object[]>();
			using (var connection = CommerceDatabase.Open())
			using (var command = Command(connection, sql, args))
			using (var reader = command.ExecuteReader()) {
				while (reader.Read()) {
					var row = new object[reader.FieldCount];
					reader.GetValues(row);
					for (var i = 0; i < row.Length; i++) {
						if (row[i] is DBNull) row[i] = null;
					}
					rows.Add(row);
				}
			}
			return rows;
		}

		public static object Scalar(string sql, params object[] args) {
			var rows = Query(sql, args);
			return rows.Count == 0 ? null : rows[0][0];
		}

		/// <summary>Runs several statements on one connection in one transaction.</summary>
		public static void Batch(Action<Func<string, object[], long>> work) {
			using (var connection = CommerceDatabase.Open())
			using (var transaction = connection.BeginTransaction()) {
				work((sql, args) => {
					using (var command = Command(connection, sql, args)) {
						return Run(connection, command);
					}
				});
				transaction.Commit();
			}
		}

		/// <summary>Runs a statement; gives the row ID of the last insert on the connection.</summary>
		private static long Run(SqliteConnection connection, SqliteCommand command) {
			command.ExecuteNonQuery();
			using (var rowId = new SqliteCommand("SELECT last_insert_rowid()", connection)) {
				return Convert.ToInt64(rowId.ExecuteScalar());
			}
		}

		public static DateTime Date(object value) {
			return value is DateTime ? (DateTime)value : DateTime.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static SqliteCommand Command(SqliteConnection connection, string sql, object[] args) {
			var command = new SqliteCommand(sql, connection);
			for (var i = 0; i < args.Length; i += 2) {
				command.Parameters.AddWithValue((string)args[i], DataService.ToDbValue(args[i + 1]));
			}
			return command;
		}
	}
}
