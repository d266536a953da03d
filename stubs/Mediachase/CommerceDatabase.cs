/*
 * Stand-in for the commerce host's database server: one SQLite file, created from the .sql files
 * in the sql folder (schema.sql, then every data*.sql) where none exists. Its path comes from the
 * appSettings key CommerceDatabase, else commerce.db beside the program.
 */
namespace Mediachase.Data.Provider {
	using System;
	using System.IO;
	using System.Linq;
	using Mono.Data.Sqlite;

	public static class CommerceDatabase {
		public static string SqlFolder {
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql"); }
		}

		private static string _path;
		public static string FilePath {
			get { return _path ?? (_path = Path.GetFullPath(HostStubs.HostSettings.Get("CommerceDatabase") ?? "commerce.db")); }
			set { _path = value; }
		}

		public static SqliteConnection Open() {
			var create = !File.Exists(FilePath);
			var connection = new SqliteConnection("Data Source=" + FilePath + ";BinaryGUID=False");
			connection.Open();
			if (create) {
				var files = new[] { "schema.sql" }.Concat(Directory.GetFiles(SqlFolder, "data*.sql").Select(Path.GetFileName).OrderBy(x => x));
				foreach (var file in files) {
					using (var command = new SqliteCommand(File.ReadAllText(Path.Combine(SqlFolder, file)), connection)) {
						command.ExecuteNonQuery();
					}
				}
			}
			return connection;
		}
	}
}
