/*
 * Contract for posting certificate notifications, implemented by CertificateClient.
 */
namespace Clients.FennoFen.Interfaces
{
    using Models;
    using RestSharp;

    public interface ICertificateClient
    {
        RestResponse PostNotify(CertificateNotification notification);
    }
}
