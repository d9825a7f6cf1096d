/*
 * Generic immutable wrapper that pairs a response status and message list with a typed data
 * payload; the root entity classes derive from it and fix TData.
 */
using System.Collections.Generic;

namespace Assistant.Data.Entities.Crm.Abstract
{
    public abstract class CrmRootEntity<TData>
    {
        protected CrmRootEntity(CrmResponseStatus status, List<string> message, TData data)
        {
            Status = status;
            Message = message;
            Data = data;
        }

        public CrmResponseStatus Status { get; }
        
        public List<string> Message { get; }
        
        public TData Data { get; }
    }
}
