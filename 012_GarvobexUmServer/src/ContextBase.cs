/*
 * Base Entity Framework Core context for the concrete contexts. It turns on lazy-loading proxies
 * and lets subclasses register their entity configurations. It then stores every Guid and nullable
 * Guid property as a string, and publishes domain events through MediatR after an async save.
 */
using System;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Threading;
using System.Threading.Tasks;

namespace Garvobex.Um.Server
{
    /// <summary>
    /// The self-referencing type parameter lets the constructor take options typed for the concrete
    /// context.
    /// </summary>
    public abstract class ContextBase<TContext> : DbContext where TContext : ContextBase<TContext>
    {
        private readonly IMediator _mediator;

        public ContextBase(DbContextOptions<TContext> options, IMediator mediator) : base(options)
        {
            _mediator = mediator;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseLazyLoadingProxies();
            
        }

        protected abstract void AddConfigurations(ModelBuilder builder);

        protected override void OnModelCreating(ModelBuilder builder)
        {
            base.OnModelCreating(builder);

            AddConfigurations(builder);

            // This runs after AddConfigurations, so the string conversion also reaches entity
            // types and properties the subclass registered.
            var converter = new GuidToStringConverter();
            foreach (IMutableEntityType entity in builder.Model.GetEntityTypes())
            {
                foreach (IMutableProperty property in entity.GetProperties())
                {
                    if (property.ClrType == typeof(Guid) || property.ClrType == typeof(Guid?))
                    {
                        property.SetValueConverter(converter);
                    }
                }
            }
        }

        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            var numberOfWrites = await base.SaveChangesAsync(cancellationToken);
            // Events are dispatched only after the database write finishes; if the save throws,
            // none are sent. The caller still gets the save's row count.
            await _mediator.DispatchDomainEventsAsync(this);
            return numberOfWrites;
        }
    }
}
