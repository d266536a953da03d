/*
 * Stand-in for the host's site definition: the current site's ID and URL, from appSettings SiteId
 * and SiteUrl.
 */
namespace EPiServer.Web {
	using System;
	using System.Configuration;

	public class SiteDefinition {
		public static SiteDefinition Current {
			get {
				return new SiteDefinition {
					Id = new Guid(ConfigurationManager.AppSettings["SiteId"] ?? Guid.Empty.ToString()),
					SiteUrl = new Uri(ConfigurationManager.AppSettings["SiteUrl"] ?? "http://localhost/")
				};
			}
		}

		public Guid Id { get; set; }
		public Uri SiteUrl { get; set; }
	}
}
