/*
 * Connection settings that BaseClient and Authenticator read: the server base URL and the bearer
 * token.
 */
namespace Clients.FennoFen.Interfaces
{
    public interface IFennoFenConfig
    {
        string AuthorizationToken { get; set; }
        
        string Server { get; set; }
    }
}
