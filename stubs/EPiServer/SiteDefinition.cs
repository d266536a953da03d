/*
 * Stand-in for the host's site definition: the current site's ID, from appSettings SiteId.
 */
namespace EPiServer.Web {
	using System;

	public class SiteDefinition {
		public static SiteDefinition Current {
			get {
				return new SiteDefinition {
					Id = new Guid(HostStubs.HostSettings.Get("SiteId") ?? Guid.Empty.ToString())
				};
			}
		}

		public Guid Id { get; set; }
	}
}
