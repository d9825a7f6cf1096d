/*
 * Describes a request as a URI string, a method string and a list of named fields; the list is
 * kept as the caller's mutable instance.
 */
using System.Collections.Generic;

namespace Assistant.Data.Entities.Documents.Services.QuickAction
{
    public class RequestEntity
    {
        public RequestEntity(string uri, string method, List<FieldEntity> fields)
        {
            Uri = uri;
            Fields = fields;
            Method = method;
        }

        public string Uri { get; }
        public string Method { get; }
        public List<FieldEntity> Fields { get; }
    }
}
