/*
 * Contract for asynchronously handling a ProfileScansCreatedNotification; callers await the
 * returned task.
 */
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    public interface IProfileScansCreatedNotificationHandler
    {
        Task Handle(ProfileScansCreatedNotification notification);
    }
}
