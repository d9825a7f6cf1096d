/*
 * Reports a context-menu choice as the entity it applies to plus the chosen action type, which
 * must be a value type.
 */
using System;

namespace Assistant.EventArgs
{
    public class ContextMenuItemSelectedArgs<TEntity, TActionType>
        where TEntity : class
        where TActionType : struct
    {
        public ContextMenuItemSelectedArgs(TEntity entity, TActionType type)
        {
            Entity = entity;
            Type = type;
        }

        public TEntity Entity { get; }

        public TActionType Type { get; }
    }
}
