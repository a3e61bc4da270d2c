// Stand-in for the store's server, which can't be had here. It listens on 127.0.0.1 and answers
// what the app posts:
//   sayimliste                  the stock list, from stoklar.json beside it
//   sayimsil (elterminaliadi)   deletes that terminal's counts
//   sayimstokal (elterminaliadi, stokno, barkod, kod, adi, adet)   stores one count row
// The counts of every terminal are kept in a JSON file that a person can read.
// Start: dotnet run --project stubs/server [-- PORT [COUNTS_FILE]]   (8080 and sayimlar.json)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace SolnoLor.Sunucu
{
    public class SayimSatiri
    {
        public string elterminaliadi { get; set; }
        public string stokno { get; set; }
        public string barkod { get; set; }
        public string kod { get; set; }
        public string adi { get; set; }
        public double adet { get; set; }
    }

    public static class MagazaSunucusu
    {
        public static void Main(string[] args)
        {
            Olustur(args.Length > 0 ? int.Parse(args[0]) : 8080, args.Length > 1 ? args[1] : "sayimlar.json").Run();
        }

        public static WebApplication Olustur(int port, string sayimDosyasi)
        {
            var app = WebApplication.Create();
            app.Urls.Add("http://127.0.0.1:" + port);
            var kilit = new object();
            var secenek = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

            List<SayimSatiri> Oku() => File.Exists(sayimDosyasi)
                ? JsonSerializer.Deserialize<List<SayimSatiri>>(File.ReadAllText(sayimDosyasi))
                : new List<SayimSatiri>();
            void Yaz(List<SayimSatiri> sayimlar) => File.WriteAllText(sayimDosyasi, JsonSerializer.Serialize(sayimlar, secenek));

            app.MapPost("/sayimliste", () =>
                Results.Text(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stoklar.json")), "application/json"));

            app.MapPost("/sayimsil", async (HttpRequest istek) =>
            {
                var form = await istek.ReadFormAsync();
                lock (kilit)
                {
                    var sayimlar = Oku();
                    sayimlar.RemoveAll(s => s.elterminaliadi == form["elterminaliadi"]);
                    Yaz(sayimlar);
                }
                return Results.Ok();
            });

            app.MapPost("/sayimstokal", async (HttpRequest istek) =>
            {
                var form = await istek.ReadFormAsync();
                var satir = new SayimSatiri
                {
                    elterminaliadi = form["elterminaliadi"],
                    stokno = form["stokno"],
                    barkod = form["barkod"],
                    kod = form["kod"],
                    adi = form["adi"],
                    adet = double.Parse(form["adet"], CultureInfo.InvariantCulture),
                };
                lock (kilit)
                {
                    var sayimlar = Oku();
                    sayimlar.Add(satir);
                    Yaz(sayimlar);
                }
                return Results.Ok();
            });
            return app;
        }
    }
}
