/*
 * Attaches a bearer token from the configuration to each outgoing RestSharp request. Authenticate
 * checks that a configuration and a non-blank token exist, then sets the Authorization header to
 * the word Bearer followed by the token. Any failure is logged and returned as a faulted ValueTask
 * rather than thrown from the method.
 */
namespace Clients.FennoFen.Base
{
    using Interfaces;
    using RestSharp;
    using RestSharp.Authenticators;
    using Serilog;
    using System;
    using System.Threading.Tasks;

    public sealed class Authenticator : IAuthenticator
    {
        private const string BearerName = "Bearer";
        private const string AuthorizationHeaderName = "Authorization";
        private readonly IFennoFenConfig _config;
        public Authenticator(IFennoFenConfig config) => _config = config;

        /// <inheritdoc />
        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            try
            {
                // Both checks throw inside the try, so the catch below logs them and wraps them in
                // the returned task.
                if (_config == null)
                {
                    throw new UnauthorizedAccessException("An empty client configuration was passed.");
                }
                
                if (String.IsNullOrWhiteSpace(_config.AuthorizationToken))
                {
                    throw new UnauthorizedAccessException("The authorization token is missing.");
                }
                
                // AddOrUpdateHeader replaces an existing Authorization header, so authenticating
                // the same request twice does not add a second token.
                request.AddOrUpdateHeader(AuthorizationHeaderName, $"{BearerName} {_config.AuthorizationToken}");
                return default;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Authentication failed: {ErrorMessage}", ex.Message);
                return new ValueTask(Task.FromException(ex));
            }
        }
    }
}
