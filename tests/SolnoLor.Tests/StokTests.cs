/*
 * Stock tests: Getir fills the stocks and, when confirmed, deletes the device's counts; Yükle
 * swaps this terminal's counts on the server; a failing or absent server brings Hata Oluştu and
 * changes nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using SolnoLor.Sunucu;
using Xunit;

namespace SolnoLor.Tests
{
    public class StokTests
    {
        /// <summary>
        /// Row counts of the device's Stok and Sayim tables, read straight from its database file.
        /// </summary>
        static (int stok, int sayim) Say(Cihaz cihaz) => (cihaz.Tablo<Stok>().Count, cihaz.Tablo<Sayim>().Count);

        [Fact]
        public void StoklariGetirStoklariYazarSayimlariSiler()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port),
                "sec 1", "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 3", "tamam stokadet"]);
            Assert.Contains("*** Bilgi: Stoklar Alındı !", ekran);
            Assert.Contains("Alınan Stok: 5  /  5", ekran);
            Assert.Equal(new[] { "ÇAY 1 KG", "TOZ ŞEKER 5 KG", "TÜRK KAHVESİ 100 GR", "PİL AA 4LÜ", "SU 0,5 LT" },
                cihaz.Tablo<Stok>().OrderBy(s => s.stokno).Select(s => s.adi));
            // The five stocks are in place and the one count taken after fetching is kept.
            Assert.Equal((5, 1), Say(cihaz));

            // Answering Hayır to the confirmation changes nothing; a later Evet replaces the
            // stocks and deletes the count.
            cihaz.Calistir("sec 3", "bas Getir", "Hayır");
            Assert.Equal((5, 1), Say(cihaz));

            cihaz.Calistir("sec 3", "bas Getir", "Evet", "Tamam");
            Assert.Equal((5, 0), Say(cihaz));
        }

        [Fact]
        public void StoklariYukleBuTerminalinSayimlariniDegistirir()
        {
            using var sunucu = new Sunucu();
            // The server starts with one EL1 row for stock 150 and one EL2 row, so the upload must
            // drop only EL1's.
            File.WriteAllText(sunucu.SayimDosyasi, JsonSerializer.Serialize(new List<SayimSatiri>
            {
                new SayimSatiri { elterminaliadi = "EL1", stokno = "150", barkod = "8690001000042", kod = "SU-05", adi = "SU 0,5 LT", adet = 9 },
                new SayimSatiri { elterminaliadi = "EL2", stokno = "101", barkod = "8690001000011", kod = "CAY-01", adi = "ÇAY 1 KG", adet = 7 },
            }));
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port),
                "sec 1", "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 3", "tamam stokadet",
                "yaz txtara ZY4420", "tamam txtara", "yaz stokadet 2.5", "bas Kaydet", "geri",
                "sec 4", "bas Yükle", "Evet", "Tamam"]);
            Assert.Contains("*** Bilgi: Sayımlar Gönderildi !", ekran);
            Assert.EndsWith("Gönderilen Stok: 2  /  2\n[Yükle]\n", ekran);
            var sayimlar = JsonSerializer.Deserialize<List<SayimSatiri>>(File.ReadAllText(sunucu.SayimDosyasi));
            // EL1's old row is gone, EL2's stays first, and the two new EL1 rows are appended
            // after it.
            Assert.Equal(new[] { "EL2 101 7", "EL1 101 3", "EL1 142 2.5" },
                sayimlar.Select(s => s.elterminaliadi + " " + s.stokno + " " + s.adet.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void SunucuHataVerirseStoklarVeSayimlarKalir()
        {
            using var sunucu = new Sunucu();
            // A second server whose /sayimliste fails; the expected text shows it answers with
            // status 500.
            using var bozuk = new Sunucu("/sayimliste");
            using var cihaz = new Cihaz();
            // The device first fetches from the working server and stores a count, then is pointed
            // at the failing one before Getir.
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port),
                "sec 1", "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 3", "tamam stokadet", "geri",
                .. Cihaz.Ayarla(bozuk.Port), "sec 3", "bas Getir", "Evet", "Tamam"]);
            Assert.Contains("*** Hata: Hata Oluştu !\nResponse status code does not indicate success: 500", ekran);
            // The failed fetch leaves the five stocks and the count, and the page stays on
            // Stokları Getir with Getir available again.
            Assert.EndsWith("=== Stokları Getir ===\n[Getir]\n", ekran);
            Assert.Equal((5, 1), Say(cihaz));
        }

        [Fact]
        public void SayimGonderilemezseBasariDenmez()
        {
            // Here the server fails /sayimstokal, so the upload must report an error and never the
            // success message.
            using var sunucu = new Sunucu("/sayimstokal");
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port),
                "sec 1", "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 3", "tamam stokadet", "geri",
                "sec 4", "bas Yükle", "Evet", "Tamam"]);
            Assert.Contains("*** Hata: Hata Oluştu !", ekran);
            Assert.DoesNotContain("Sayımlar Gönderildi", ekran);
        }

        [Fact]
        public void SunucuYoksaHataGosterirGetirYineBasilir()
        {
            // Port 0 makes the system pick a free port; stopping the listener right away leaves
            // nothing listening there.
            var dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.Ayarla(port), "sec 3", "bas Getir", "Evet", "Tamam"]);
            Assert.Contains("*** Hata: Hata Oluştu !", ekran);
            Assert.EndsWith("=== Stokları Getir ===\n[Getir]\n", ekran);
            Assert.Equal((0, 0), Say(cihaz));
        }
    }
}
