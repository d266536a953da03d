/*
 * A link to a related resource (node, asset, association, stock or price) with its name/value
 * properties, and the envelope every route answers with.
 */
using System.Collections.Generic;

namespace PELSALIA.Framework.Models.Services
{
    public class ResourceLink
    {
        public string Title { get; set; }
        public string Href { get; set; }
        public string Type { get; set; }
        public string ThumbnailUrl { get; set; }
        public List<NameValue> Properties { get; set; }
    }

    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ResponseContentMessage<T>
    {
        public ResponseContentMessage(T content)
        {
            Content = content;
        }

        public T Content { get; set; }
    }
}
