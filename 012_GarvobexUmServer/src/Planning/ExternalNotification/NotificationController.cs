/*
 * Exposes two POST endpoints under api/planning/notification, each taking a tunnel id from the
 * request body and handing it to an injected handler. The created endpoint turns the handler's
 * Result into a status through ToStatusAsync. The deleted endpoint answers 200 OK as soon as its
 * handler completes without throwing.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Primitives;

namespace Garvobex.Um.Server.Planning.ExternalNotification
{
    [Route("api/planning/notification")]
    public class NotificationController : ControllerBase
    {
        [HttpPost("tunnelcreated")]
        public async Task<IActionResult> TunnelCreated([FromBody] Guid tunnelId,
            [FromServices] ITunnelCreatedNotificationHandler handler)
        {
            return await handler.Handle(tunnelId).ToStatusAsync();
        }

        [HttpPost("tunneldeleted")]
        public async Task<IActionResult> TunnelDeleted([FromBody] Guid tunnelId,
            [FromServices] ITunnelDeletedNotificationHandler handler)
        {
            await handler.Handle(tunnelId);
            return Ok();
        }
    }
}
