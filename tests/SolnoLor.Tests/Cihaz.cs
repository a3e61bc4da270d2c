using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using SQLite;

namespace SolnoLor.Tests
{
    /// <summary>
    /// Starts the Android head as the launcher does, in its own process with its own folder, types
    /// the given lines and returns what the screen showed.
    /// </summary>
    public sealed class Cihaz : IDisposable
    {
        public string Klasor { get; } = Directory.CreateTempSubdirectory("solnolor").FullName;

        public string UygulamaKlasoru => Path.Combine(Klasor, "Documents");

        public string DatabaseYol => Path.Combine(UygulamaKlasoru, "SolnoLor.db3");

        /// <summary>Ayarlar typed in: the server at 127.0.0.1 on the given port, terminal EL1; back on the main menu.</summary>
        public static string[] Ayarla(int port) =>
            ["sec 5", "yaz txtip 127.0.0.1", "yaz txtport " + port, "yaz txtelterminaliadi EL1", "bas Kaydet", "Tamam", "geri"];

        /// <summary>Ayarlar, then Stokları Getir from the server's stand-in; back on the main menu.</summary>
        public static string[] StoklariGetir(int port) =>
            [.. Ayarla(port), "sec 3", "bas Getir", "Evet", "Tamam", "geri"];

        public List<T> Tablo<T>() where T : new()
        {
            using var db = new SQLiteConnection(DatabaseYol);
            return db.Table<T>().ToList();
        }

        public string Calistir(params string[] satirlar)
        {
            var baslat = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "SolnoLorDroid.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            baslat.Environment["HOME"] = Klasor;
            using var surec = Process.Start(baslat);
            var cikti = surec.StandardOutput.ReadToEndAsync();
            foreach (var satir in satirlar) surec.StandardInput.WriteLine(satir);
            surec.StandardInput.Close();
            if (!surec.WaitForExit(60000)) { surec.Kill(); throw new TimeoutException(cikti.Result); }
            return cikti.Result;
        }

        public void Dispose() => Directory.Delete(Klasor, true);
    }
}
