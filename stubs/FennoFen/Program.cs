// A stand-in for the FennoFen certificate server, which cannot be had here. It serves only
// POST api/v1/certificate/notify and keeps each partner's promocode statuses in memory.
namespace FennoFen.Stub
{
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Configuration;
    using System;
    using System.Collections.Concurrent;
    using System.Text.Json;

    public sealed record Notification(string PartnerId, string Promocode, string PromocodeStatus, DateTime Time);

    public static class Program
    {
        private static readonly ConcurrentDictionary<(string, string), string> _statuses = new();

        /// <summary>
        /// Takes the bearer token it accepts as the setting Token, for example --Token=secret.
        /// </summary>
        public static void Main(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var token = app.Configuration["Token"];

            app.MapPost("api/v1/certificate/notify", async (HttpRequest request) =>
            {
                if (String.IsNullOrEmpty(token) || request.Headers.Authorization != $"Bearer {token}")
                {
                    return Results.Unauthorized();
                }

                Notification notification;
                try
                {
                    notification = await JsonSerializer.DeserializeAsync<Notification>(request.Body, JsonSerializerOptions.Web);
                }
                catch (JsonException)
                {
                    return Results.BadRequest();
                }

                if (String.IsNullOrEmpty(notification?.PartnerId) || String.IsNullOrEmpty(notification.Promocode)
                    || notification.PromocodeStatus is not ("used" or "active"))
                {
                    return Results.BadRequest();
                }

                var key = (notification.PartnerId, notification.Promocode);
                _statuses.TryGetValue(key, out var previous);
                _statuses[key] = notification.PromocodeStatus;
                Console.WriteLine($"Partner {notification.PartnerId}, promocode {notification.Promocode}: {previous ?? "new"} -> {notification.PromocodeStatus}");
                return Results.Ok(notification);
            });

            app.Run();
        }
    }
}
