/*
 * Stand-in for the host's settings store: the appSettings of the program's configuration file.
 * It reads the file itself, since Mono's System.Web, once loaded outside an ASP.NET host, may
 * answer ConfigurationManager.AppSettings with none of them.
 */
namespace HostStubs {
	using System;
	using System.Configuration;

	internal static class HostSettings {
		private static readonly KeyValueConfigurationCollection Settings = ConfigurationManager.OpenMappedExeConfiguration(
			new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile },
			ConfigurationUserLevel.None).AppSettings.Settings;

		public static string Get(string key) {
			var setting = Settings[key];
			return setting == null ? null : setting.Value;
		}
	}
}
