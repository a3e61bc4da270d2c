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

        public Sunucu()
        {
            app = MagazaSunucusu.Olustur(0, SayimDosyasi);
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
