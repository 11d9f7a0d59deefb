/*
 * Mutable holder for the connection settings. Default builds a new instance on every access, with
 * both values empty.
 */
namespace Clients.FennoFen.Models
{
    using Interfaces;

    public sealed class FennoFenConfig : IFennoFenConfig
    {
        public string Server { get; set; }
        public string AuthorizationToken { get; set; }

        public static FennoFenConfig Default => new FennoFenConfig {Server = "", AuthorizationToken = string.Empty};
    }
}
