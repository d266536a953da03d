/*
 * Stand-in for the host's URL handling: content URLs built from content names (CMS content by its
 * folder path, a catalogue entry as /catalogue/code), routing such URLs back to content, permanent
 * links (/link/{guid}.aspx) and absolute URLs from the appSettings key SiteUrl.
 */
namespace EPiServer {
	using System;

	public class UrlBuilder {
		public UrlBuilder(string url) {
			Url = url ?? string.Empty;
		}

		internal string Url { get; set; }

		public bool IsEmpty {
			get { return Url.Length == 0; }
		}

		public override string ToString() {
			return Url;
		}
	}

	public static class UriSupport {
		internal static Uri SiteUrl {
			get { return new Uri(HostStubs.HostSettings.Get("SiteUrl") ?? "http://localhost/"); }
		}

		public static string AbsoluteUrlBySettings(string url) {
			url = url ?? string.Empty;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
				return url;
			}
			return SiteUrl.GetLeftPart(UriPartial.Authority) + SiteUrl.AbsolutePath.TrimEnd('/') + "/" + url.TrimStart('/');
		}
	}
}

namespace EPiServer.Global {
	using System;
	using System.Text;
	using System.Text.RegularExpressions;
	using EPiServer.Core;
	using EPiServer.Web;
	using EPiServer.Web.Routing;

	public static class UrlRewriteProvider {
		/// <summary>Turns a permanent link (/link/{guid}.aspx) into the content's URL; other URLs are external already.</summary>
		public static bool ConvertToExternal(UrlBuilder url, object internalObject, Encoding toEncoding) {
			var match = Regex.Match(url.Url, @"^/link/([0-9a-f]{32})\.aspx", RegexOptions.IgnoreCase);
			if (match.Success) {
				var contentLink = PermanentLinkUtility.FindContentReference(new Guid(match.Groups[1].Value));
				if (ContentReference.IsNullOrEmpty(contentLink)) {
					return false;
				}
				url.Url = UrlResolver.Current.GetUrl(contentLink) + url.Url.Substring(match.Length);
			}
			return true;
		}
	}
}

namespace EPiServer.Web {
	using System;
	using EPiServer.Core;
	using HostStubs;

	public static class PermanentLinkUtility {
		public static ContentReference FindContentReference(Guid contentGuid) {
			var id = HostSql.Scalar("SELECT ContentId FROM Content WHERE ContentGuid = @guid", "@guid", contentGuid);
			return id == null ? ContentReference.EmptyReference : new ContentReference(Convert.ToInt32(id));
		}
	}
}

namespace EPiServer.Web.Routing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using EPiServer.Core;
	using EPiServer.Global;
	using EPiServer.ServiceLocation;
	using HostStubs;

	public class UrlResolver {
		public static UrlResolver Current {
			get { return ServiceLocator.Current.GetInstance<UrlResolver>(); }
		}

		/// <summary>A CMS item's URL is the path of its ancestors' names below the root; a catalogue entry's is /catalogue/code.</summary>
		public virtual string GetUrl(ContentReference contentLink) {
			if (ContentReference.IsNullOrEmpty(contentLink)) {
				return null;
			}
			// A catalogue entry's URL is built from the catalogue's name and the entry's code,
			// giving exactly two segments, rather than from the node path and URL segments that
			// the host's catalogue routing uses; Route below matches it back only when a path has
			// two segments.
			if (contentLink.ProviderName == "CatalogContent") {
				var row = HostSql.Query("SELECT C.Name, E.Code FROM CatalogEntry E INNER JOIN [Catalog] C ON C.CatalogId = E.CatalogId WHERE E.CatalogEntryId = @id",
					"@id", contentLink.ID).FirstOrDefault();
				return row == null ? null : "/" + Segment(row[0]) + "/" + Segment(row[1]);
			}
			var segments = new List<string>();
			object[] item = HostSql.Query("SELECT ParentId, Name FROM Content WHERE ContentId = @id", "@id", contentLink.ID).FirstOrDefault();
			if (item == null) {
				return null;
			}
			while (item != null && item[0] != null && Convert.ToInt32(item[0]) != 0) {
				segments.Insert(0, Segment(item[1]));
				item = HostSql.Query("SELECT ParentId, Name FROM Content WHERE ContentId = @id", "@id", item[0]).FirstOrDefault();
			}
			return "/" + string.Join("/", segments);
		}

		/// <summary>The content a URL of this site leads to, or null.</summary>
		public virtual IContent Route(UrlBuilder url) {
			var external = new UrlBuilder(url.ToString());
			UrlRewriteProvider.ConvertToExternal(external, null, Encoding.UTF8);
			var path = external.ToString();
			Uri absolute;
			if (Uri.TryCreate(path, UriKind.Absolute, out absolute) && (absolute.Scheme == "http" || absolute.Scheme == "https")) {
				if (!string.Equals(absolute.Host, UriSupport.SiteUrl.Host, StringComparison.OrdinalIgnoreCase)) {
					return null;
				}
				path = absolute.AbsolutePath;
			}
			if (!path.StartsWith("/")) {
				return null;
			}
			var segments = path.Split('?', '#')[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			var loader = ServiceLocator.Current.GetInstance<IContentLoader>();
			if (segments.Length == 2) {
				var entry = HostSql.Query("SELECT E.CatalogEntryId, C.Name, E.Code FROM CatalogEntry E INNER JOIN [Catalog] C ON C.CatalogId = E.CatalogId WHERE E.Code = @code",
					"@code", segments[1]).FirstOrDefault(x => Segment(x[1]) == segments[0] && Segment(x[2]) == segments[1]);
				if (entry != null) {
					return loader.Get<IContent>(new ContentReference(Convert.ToInt32(entry[0]), "CatalogContent"));
				}
			}
			var id = HostSql.Scalar("SELECT ContentId FROM Content WHERE ParentId IS NULL OR ParentId = 0");
			foreach (var segment in segments) {
				if (id == null) {
					return null;
				}
				id = HostSql.Query("SELECT ContentId, Name FROM Content WHERE ParentId = @id", "@id", id).Where(x => Segment(x[1]) == segment).Select(x => x[0]).FirstOrDefault();
			}
			return id == null ? null : loader.Get<IContent>(new ContentReference(Convert.ToInt32(id)));
		}

		/// <summary>
		/// Segments come from display names, e.g. " Summer Sale" gives "summer-sale", whereas the
		/// host uses each item's stored URL segment; so here renaming an item changes its URL, and
		/// two siblings whose names differ only in case or spacing map to the same segment.
		/// </summary>
		private static string Segment(object name) {
			return ((string)name).Trim().ToLowerInvariant().Replace(' ', '-');
		}
	}
}
