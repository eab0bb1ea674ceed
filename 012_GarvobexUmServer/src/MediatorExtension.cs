/*
 * Publishes through MediatR every domain event queued on aggregate roots tracked by an EF Core
 * context. All events are gathered and cleared from their entities before the first publish, so
 * events raised by handlers aren't re-sent in this pass; publishes run one at a time.
 */
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Garvobex.Um.Server
{
    internal static class MediatorExtension
    {
        public static async Task DispatchDomainEventsAsync<TContext>(
            this IMediator mediator,
            ContextBase<TContext> context)
            where TContext : ContextBase<TContext>
        {
            var entities = context.ChangeTracker.Entries<AggregateRoot>()
                .Where(predicate: x => x.Entity.DomainEvents.Any())
                .ToList();
            var domainEvents = entities.SelectMany(selector: x => x.Entity.DomainEvents).ToList();
            entities.ForEach(action: entity => entity.Entity.ClearDomainEvents());
            foreach (var e in domainEvents)
            {
                await mediator.Publish(e);
            }
        }
    }
}
