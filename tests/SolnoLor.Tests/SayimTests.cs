/*
 * Counting tests: each fetches the five stocks from a new server into a new device folder, opens
 * Sayım and finds a stock by barcode, stock number, search list or scanner page, then checks the
 * screen and the Sayim table; a second Calistir reuses the same database.
 */
using System.Linq;
using Xunit;

namespace SolnoLor.Tests
{
    public class SayimTests
    {
        [Fact]
        public void BarkodlaBulunurKaydedilirGuncellenirSilinir()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            // Kaydet saves 3, then Enter in stokadet saves 5; a single row holding 5 means the
            // second save replaced the first.
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "yaz txtara 8690001000011", "bas |||", "yaz stokadet 3", "bas Kaydet",
                "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 5", "tamam stokadet"]);
            Assert.Contains("ÇAY 1 KG\nCAY-01\nstokadet = 0\n", ekran);
            var sayim = Assert.Single(cihaz.Tablo<Sayim>());
            Assert.Equal((101, 5.0), (sayim.stokno, sayim.sayimadet));

            // A new launch finds the stored 5 on lookup, and Sil, confirmed with Tamam, empties
            // the table.
            ekran = cihaz.Calistir("sec 1", "yaz txtara 8690001000011", "tamam txtara", "bas Sil", "Tamam");
            Assert.Contains("ÇAY 1 KG\nCAY-01\nstokadet = 5\n", ekran);
            Assert.Empty(cihaz.Tablo<Sayim>());
        }

        [Fact]
        public void StokNumarasiylaBulunur()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "yaz txtara ?125", "tamam txtara", "yaz stokadet 4", "bas Kaydet", "yaz txtara ?125", "tamam txtara"]);
            Assert.Contains("TOZ ŞEKER 5 KG\nSEKER-05\nstokadet = 0\n", ekran);
            // With a stored count the page also ends with Sil, which the zero-count pages in the
            // scan tests lack.
            Assert.EndsWith("TOZ ŞEKER 5 KG\nSEKER-05\nstokadet = 4\n[Kaydet]\n[Sil]\n", ekran);
        }

        [Fact]
        public void SayimKontrolleriHicbirSeySaklamaz()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "bas |||", "Tamam",
                "yaz txtara 0000", "bas |||", "Tamam",
                "yaz txtara ?abc", "bas |||", "Tamam",
                "yaz txtara 8690001000011", "bas |||", "yaz stokadet -1", "bas Kaydet", "Tamam",
                "yaz stokadet üç", "bas Kaydet", "Tamam"]);
            Assert.Contains("*** Hata: Lütfen Birşeyler Yazın !", ekran);
            // The empty search has its own message; 0000 and ?abc must each give Stok Kartı
            // Bulunamadı, so it appears exactly twice.
            Assert.Equal(2, ekran.Split("*** Hata: Stok Kartı Bulunamadı !").Length - 1);
            Assert.Contains("*** Hata: Lütfen 0' dan Büyük Sayı Giriniz", ekran);
            Assert.Contains("*** Hata: Lütfen Geçerli Sayı Giriniz", ekran);
            Assert.Empty(cihaz.Tablo<Sayim>());
        }

        [Fact]
        public void StokAraSecilenStokuSayimaGetirir()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "bas ?", "yaz txtara -0", "bas ?", "sec 2", "bas Seç"]);
            // Searching for -0 lists the four stocks whose code holds -0 and leaves out PIL-AA;
            // row 2 puts its barcode into txtara back on Sayım.
            Assert.Contains("1) 8690001000042 | SU-05 | SU 0,5 LT\n2) 8690001000028 | SEKER-05 | TOZ ŞEKER 5 KG\n"
                + "3) 8690001000035 | KAHVE-02 | TÜRK KAHVESİ 100 GR\n4) 8690001000011 | CAY-01 | ÇAY 1 KG\n", ekran);
            Assert.EndsWith("=== Sayım ===\nAraçlar: [Barkod]\ntxtara = 8690001000028\n[|||]\n[?]\nTOZ ŞEKER 5 KG\nSEKER-05\nstokadet = 0\n[Kaydet]\n", ekran);
        }

        [Fact]
        public void BarkodTaramaStokuSayimaGetirir()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "bas Barkod", "yaz barkod zy4420", "tamam barkod"]);
            Assert.Contains("=== Barkod Tara ===", ekran);
            // The lowercase code typed into the scanner's Entry still finds PİL AA 4LÜ, whose
            // barcode is entered as ZY4420 elsewhere.
            Assert.EndsWith("=== Sayım ===\nAraçlar: [Barkod]\ntxtara = zy4420\n[|||]\n[?]\nPİL AA 4LÜ\nPIL-AA\nstokadet = 0\n[Kaydet]\n", ekran);
        }

        [Fact]
        public void SayimListesiBarkodSirasiylaGosterir()
        {
            using var sunucu = new Sunucu();
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir([.. Cihaz.StoklariGetir(sunucu.Port), "sec 1",
                "yaz txtara ZY4420", "tamam txtara", "yaz stokadet 2.5", "tamam stokadet",
                "yaz txtara 8690001000011", "tamam txtara", "yaz stokadet 3", "tamam stokadet", "geri", "sec 2"]);
            // Enter in stokadet saves the count; the list is titled with its row count, puts
            // 8690001000011 before ZY4420 and prints 2.5 with a dot.
            Assert.EndsWith("=== Sayım Listesi: 2 ===\n1) 8690001000011 | CAY-01 | ÇAY 1 KG | Sayım Adet: 3\n"
                + "2) ZY4420 | PIL-AA | PİL AA 4LÜ | Sayım Adet: 2.5\n", ekran);
        }
    }
}
