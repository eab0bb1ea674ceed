using MediatR;

namespace Garvobex.Um.Server
{
    /// <summary>
    /// An event an aggregate raises; it is published through MediatR after the save.
    /// </summary>
    public interface IDomainEvent : INotification
    {
    }
}
