/*
 * Declares a read-only Guid Id for identifiable objects.
 */
using System;

namespace ValleVex.Logic.Generics
{
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
