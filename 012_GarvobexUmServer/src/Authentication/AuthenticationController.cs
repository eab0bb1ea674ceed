/*
 * Exposes an anonymous POST login endpoint. It takes a bare username string from the request body
 * and answers 200 with that name and a JWT signed with the configured secret.
 */
namespace Garvobex.Um.Server.Authentication
{
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Options;

    [Route("api/login")]
    public class AuthenticationController : ControllerBase
    {
        private readonly AuthenticationOptions _options;

        public AuthenticationController(IOptions<AuthenticationOptions> options)
        {
            _options = options.Value;
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult Login([FromBody] string username)
        {
            // The posted string goes unchanged into both the response and the token's name claim.
            return Ok(new AuthenticateResponse(username, JwtTokenGenerator.Generate(username, _options.Secret)));
        }
    }
}
