/*
 * Base class for the service clients. Each instance builds one RestClient from the configured
 * server URL, with a five-second timeout, at most two redirects, Newtonsoft JSON serialization and
 * the bearer Authenticator.
 */
namespace Clients.FennoFen.Base
{
    using Interfaces;
    using RestSharp;
    using RestSharp.Serializers.NewtonsoftJson;
    using System;
    using System.Net;

    public abstract class BaseClient
    {
        public RestClient RestClient { get; private set; }
        public IFennoFenConfig Config { get; private set; }

        protected BaseClient(IFennoFenConfig config)
        {
            Config = config;

            // This static setting applies to the whole process, not only to this client.
            ServicePointManager.UseNagleAlgorithm = false;
            
            var restOptions = new RestClientOptions
            {
                BaseUrl = new Uri(Config.Server),
                MaxTimeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds,
                FollowRedirects = true,
                MaxRedirects = 2,
                ThrowOnDeserializationError = false,
                Expect100Continue = true
            };
            
            RestClient = new RestClient(options: restOptions)
            {
                Authenticator = new Authenticator(config)
            };

            RestClient.UseNewtonsoftJson();
        }
    }
}
