/*
 * Stand-in for the host's CMS content: content references, folders and media from table Content,
 * catalogue entries as product and variation content from table CatalogEntry, blobs, the content
 * repository and the preferred language.
 */
namespace EPiServer.Core {
	using System;
	using EPiServer.Framework.Blobs;

	/// <summary>CMS content is new ContentReference(ContentId); a catalogue entry is (CatalogEntryId, "CatalogContent").</summary>
	public class ContentReference {
		public static readonly ContentReference EmptyReference = new ContentReference(0);

		public ContentReference(int id) : this(id, null) {
		}

		public ContentReference(int id, string providerName) {
			ID = id;
			ProviderName = string.IsNullOrEmpty(providerName) ? null : providerName;
		}

		public int ID { get; private set; }
		public string ProviderName { get; private set; }

		public static bool IsNullOrEmpty(ContentReference contentLink) {
			return contentLink == null || contentLink.ID == 0;
		}

		public override bool Equals(object obj) {
			var other = obj as ContentReference;
			return other != null && other.ID == ID && other.ProviderName == ProviderName;
		}

		public override int GetHashCode() {
			return ID ^ (ProviderName ?? "").GetHashCode();
		}

		public override string ToString() {
			return ProviderName == null ? ID.ToString() : ID + "__" + ProviderName;
		}
	}

	public interface IContent {
		string Name { get; set; }
		ContentReference ContentLink { get; set; }
	}

	public class ContentFolder : IContent {
		public string Name { get; set; }
		public ContentReference ContentLink { get; set; }
	}

	public class MediaData : IContent {
		public string Name { get; set; }
		public ContentReference ContentLink { get; set; }
		public Blob BinaryData { get; set; }
	}

	public class ImageData : MediaData {
	}
}

namespace EPiServer.Framework.Blobs {
	using System;
	using System.IO;
	using EPiServer.ServiceLocation;
	using HostStubs;

	/// <summary>Binary data stored with its content row (column BinaryData), found by its ID (column BlobId).</summary>
	public class Blob {
		public Blob(Uri id) {
			ID = id;
		}

		public Uri ID { get; private set; }

		public Stream OpenRead() {
			var data = HostSql.Scalar("SELECT BinaryData FROM Content WHERE BlobId = @id", "@id", ID.OriginalString) as byte[];
			if (data == null) {
				throw new FileNotFoundException("No blob " + ID);
			}
			return new MemoryStream(data, false);
		}
	}

	/// <summary>The add-on resolves it and calls nothing on it.</summary>
	public interface IBlobFactory {
	}

	[ServiceConfiguration(typeof(IBlobFactory), Lifecycle = ServiceInstanceScope.Singleton)]
	public class BlobFactory : IBlobFactory {
	}
}

namespace EPiServer.Globalization {
	using System.Globalization;

	public static class ContentLanguage {
		/// <summary>The current UI culture.</summary>
		public static CultureInfo PreferredCulture {
			get { return CultureInfo.CurrentUICulture; }
		}
	}
}

namespace EPiServer {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using EPiServer.Commerce.Catalog.ContentTypes;
	using EPiServer.Core;
	using EPiServer.DataAbstraction.RuntimeModel;
	using EPiServer.Framework.Blobs;
	using EPiServer.ServiceLocation;
	using HostStubs;

	public interface IContentLoader {
		T Get<T>(ContentReference contentLink) where T : IContent;
		IEnumerable<IContent> GetItems(IEnumerable<ContentReference> contentLinks, CultureInfo language);
	}

	public interface IContentRepository : IContentLoader {
		IEnumerable<T> GetChildren<T>(ContentReference contentLink) where T : IContent;
	}

	[ServiceConfiguration(typeof(IContentRepository)), ServiceConfiguration(typeof(IContentLoader))]
	public class ContentRepository : IContentRepository {
		private const string Columns = "SELECT ContentId, Name, ContentType, BlobId FROM Content ";

		/// <summary>Throws when the content is missing or not a T.</summary>
		public T Get<T>(ContentReference contentLink) where T : IContent {
			var content = Load(contentLink);
			if (content == null) {
				// A missing content throws ArgumentException in this stub, where the host's loader
				// throws ContentNotFoundException; content of another type fails at the cast with
				// InvalidCastException, where the host throws TypeMismatchException.
				throw new ArgumentException("Content not found: " + contentLink);
			}
			return (T)content;
		}

		/// <summary>Content names are the same in every language here, so the language is not used.</summary>
		public IEnumerable<IContent> GetItems(IEnumerable<ContentReference> contentLinks, CultureInfo language) {
			return contentLinks.Select(Load).Where(x => x != null).ToList();
		}

		public IEnumerable<T> GetChildren<T>(ContentReference contentLink) where T : IContent {
			// The reference's provider is not looked at. A catalogue reference's ID is matched
			// against CMS ParentId rows, where the host would list the catalogue node's children
			// from its catalogue content provider.
			return HostSql.Query(Columns + "WHERE ParentId = @id ORDER BY ContentId", "@id", contentLink.ID).Select(CreateContent).OfType<T>().ToList();
		}

		private static IContent Load(ContentReference contentLink) {
			if (ContentReference.IsNullOrEmpty(contentLink)) {
				return null;
			}
			if (contentLink.ProviderName == "CatalogContent") {
				var row = HostSql.Query("SELECT E.Name, E.ClassTypeId, M.Name FROM CatalogEntry E LEFT JOIN MetaClass M ON M.MetaClassId = E.MetaClassId WHERE E.CatalogEntryId = @id",
					"@id", contentLink.ID).FirstOrDefault();
				if (row == null) {
					return null;
				}
				// The site's typed class for the entry's meta class, else the plain class of its entry type.
				var type = ContentTypeModelRepository.ModelTypeOf((string)row[2])
					?? ((string)row[1] == "Variation" ? typeof(VariationContent) : (string)row[1] == "Product" ? typeof(ProductContent) : typeof(EntryContentBase));
				var entry = (EntryContentBase)Activator.CreateInstance(type);
				entry.Name = (string)row[0];
				entry.ContentLink = new ContentReference(contentLink.ID, "CatalogContent");
				return entry;
			}
			var cms = HostSql.Query(Columns + "WHERE ContentId = @id", "@id", contentLink.ID).FirstOrDefault();
			return cms == null ? null : CreateContent(cms);
		}

		private static IContent CreateContent(object[] row) {
			var contentType = (string)row[2];
			IContent content;
			if (contentType == "ContentFolder") {
				content = new ContentFolder();
			} else {
				var media = contentType == "ImageFile" ? new ImageData() : new MediaData();
				media.BinaryData = row[3] == null ? null : new Blob(new Uri((string)row[3]));
				content = media;
			}
			content.Name = (string)row[1];
			content.ContentLink = new ContentReference(Convert.ToInt32(row[0]));
			return content;
		}
	}
}
