namespace Clients.FennoFen.Example
{
    using Clients;
    using Enums;
    using Models;
    using Serilog;
    using System;

    public static class Program
    {
        /// <summary>
        /// Arguments: server address, token, partner id, promocode, status (used or active).
        /// </summary>
        public static void Main(string[] args)
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

            var client = new CertificateClient(new FennoFenConfig { Server = args[0], AuthorizationToken = args[1] });
            var response = client.PostNotify(new CertificateNotification
            {
                PartnerId = args[2],
                Promocode = args[3],
                PromocodeStatus = Enum.Parse<PromocodeStatus>(args[4], true),
                Time = DateTime.Now
            });

            // A server that answered, even with an error status, is shown by its status code.
            Console.WriteLine(response.StatusCode != 0
                ? $"{(int)response.StatusCode} {response.Content}"
                : response.ErrorMessage);
        }
    }
}
