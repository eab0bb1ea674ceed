/*
 * Carries a login result back to the client: the posted username and the signed JWT issued for it.
 */
namespace Garvobex.Um.Server.Authentication
{
    public class AuthenticateResponse
    {
        public string Username { get; set; }

        public string JwtToken { get; set; }

        public AuthenticateResponse(string userName, string jwtToken)
        {
            Username = userName;
            JwtToken = jwtToken;
        }
    }
}
