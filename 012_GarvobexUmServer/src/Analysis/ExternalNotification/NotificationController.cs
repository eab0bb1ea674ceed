/*
 * Exposes two POST endpoints under api/analysis/notification. Each one passes the request body to
 * a handler resolved from the service container and answers 200 OK once the handler's task
 * completes; an exception from the handler propagates instead.
 */
using Garvobex.Um.Server.Analysis.Tunnels;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.ExternalNotification
{
    [Route("api/analysis/notification")]
    public class NotificationController : ControllerBase
    {
        [HttpPost("roundcreated")]
        public async Task<IActionResult> RoundCreated([FromBody] Guid roundId, [FromServices] IRoundCreatedNotificationHandler handler)
        {
            await handler.Handle(roundId);

            return Ok();
        }

        [HttpPost("profilescanscreated")]
        public async Task<IActionResult> ProfileScansCreated([FromBody] ProfileScansCreatedNotification notification, [FromServices] IProfileScansCreatedNotificationHandler handler)
        {
            await handler.Handle(notification);

            return Ok();
        }
    }
}
