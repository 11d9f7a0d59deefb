/*
 * Sends promocode status notifications to the certificate endpoint. PostNotify builds a JSON POST
 * with the notification as its body and runs it through the RestClient inherited from BaseClient.
 * Any exception is logged and turned into a RestResponse that carries the exception and its
 * message, so callers inspect the response instead of catching.
 */
namespace Clients.FennoFen.Clients
{
    using Base;
    using General.Extensions;
    using Interfaces;
    using Models;
    using RestSharp;
    using Serilog;
    using System;
    
    public sealed class CertificateClient : BaseClient, ICertificateClient
    {
        private const string UriPathForCertificateNotify = "api/v1/certificate/notify";

        public CertificateClient(IFennoFenConfig config) : base(config)
        { }
        
        public RestResponse PostNotify(CertificateNotification notification)
        {
            try
            {
                // The resource path is relative and is joined to the base URL set in BaseClient.
                var request = new RestRequest
                    {
                        Resource = UriPathForCertificateNotify,
                        Method = Method.Post
                    }
                    .AddHeader("Content-Type", "application/json")
                    .AddHeader("Accept", "application/json")
                    .AddBody(notification);

                return RestClient.Execute(request, Log.Logger);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "The request ended with an error: {ErrorMessage}", ex.Message);

                // Callers can recognise this path by a non-null ErrorException on the response.
                return new RestResponse
                {
                    ErrorException = ex,
                    ErrorMessage = ex.Message
                };
            }
        }
    }
}
