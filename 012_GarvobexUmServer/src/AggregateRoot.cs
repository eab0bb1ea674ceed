/*
 * Collects domain events raised on an entity until ClearDomainEvents empties the list; readers
 * only ever get a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server
{
    public class AggregateRoot : Entity
    {
        private readonly IList<IDomainEvent> _domainEvents = new List<IDomainEvent>();

        public AggregateRoot(Guid id) : base(id)
        {

        }

        /// <summary>
        /// Builds a new list on each read, so callers can't alter pending events and later
        /// additions don't appear in an earlier result.
        /// </summary>
        public IReadOnlyList<IDomainEvent> DomainEvents => _domainEvents.ToList();

        public void AddDomainEvent(IDomainEvent @event)
        {
            _domainEvents.Add(@event);
        }

        public void ClearDomainEvents()
        {
            _domainEvents.Clear();
        }
    }
}
