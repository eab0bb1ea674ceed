/*
 * Builds a compact signed JWT for one user. The token carries a single name claim, expires 31 days
 * after the current UTC time, and is signed with HMAC-SHA256 keyed by the secret's bytes.
 */
namespace Garvobex.Um.Server.Authentication
{
    using System;
    using System.IdentityModel.Tokens.Jwt;
    using System.Security.Claims;
    using System.Text;

    using Microsoft.IdentityModel.Tokens;

    public static class JwtTokenGenerator
    {
        public static string Generate(string userName, string secret)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            // ASCII encoding turns every non-ASCII character of the secret into '?', so such
            // characters add no distinct key material.
            var key = Encoding.ASCII.GetBytes(secret);
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, userName) }),
                Expires = DateTime.UtcNow.AddDays(31),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
            };

            var token = tokenHandler.CreateToken(tokenDescriptor);

            return tokenHandler.WriteToken(token);
        }
    }
}
