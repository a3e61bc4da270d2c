using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SolnoLor.Sunucu;

namespace SolnoLor.Tests
{
    /// <summary>The store server's stand-in on a free loopback port, with its own counts file.</summary>
    public sealed class Sunucu : IDisposable
    {
        public string SayimDosyasi { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        public int Port { get; }
        readonly WebApplication app;

        /// <param name="hataliYol">A path such as "/sayimsil" that answers 500, as a server in trouble would.</param>
        public Sunucu(string hataliYol = null)
        {
            app = MagazaSunucusu.Olustur(0, SayimDosyasi);
            app.Use(async (istek, sonraki) =>
            {
                if (istek.Request.Path == hataliYol) istek.Response.StatusCode = 500;
                else await sonraki();
            });
            app.StartAsync().Wait();
            Port = new Uri(app.Urls.First()).Port;
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
            File.Delete(SayimDosyasi);
        }
    }
}
