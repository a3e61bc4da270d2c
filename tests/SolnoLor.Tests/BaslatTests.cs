/*
 * Launch tests: the main menu lists five rows, settings saved in one run reappear on Ayarlar in a
 * second run on the same folder, and a blank terminal name saves no file.
 */
using System.IO;
using Xunit;

namespace SolnoLor.Tests
{
    public class BaslatTests
    {
        [Fact]
        public void AnaMenuBesSatirGosterir()
        {
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir();
            Assert.Contains("1) Sayım\n2) Sayım Listesi\n3) Stokları Getir\n4) Stokları Yükle\n5) Ayarlar\n", ekran);
        }

        [Fact]
        public void AyarlarKaydedilirVeSonrakiBaslangictaYuklenir()
        {
            using var cihaz = new Cihaz();
            var ekran = cihaz.Calistir(Cihaz.Ayarla(9090));
            Assert.Contains("*** Bilgi: Kayıt Yapıldı !", ekran);

            ekran = cihaz.Calistir("sec 5");
            Assert.EndsWith("txtip = 127.0.0.1\nPORT\ntxtport = 9090\nELTERMİNALİ ADI\ntxtelterminaliadi = EL1\n[Kaydet]\n", ekran);
        }

        [Fact]
        public void BosElterminaliAdiKaydedilmez()
        {
            using var cihaz = new Cihaz();
            // The device trims each command, so the trailing spaces go and the terminal name is
            // set to an empty string; Tamam closes the error.
            var ekran = cihaz.Calistir("sec 5", "yaz txtip 127.0.0.1", "yaz txtelterminaliadi  ", "bas Kaydet", "Tamam");
            Assert.Contains("*** Hata: Elterminali adı boş", ekran);
            Assert.False(File.Exists(Path.Combine(cihaz.UygulamaKlasoru, "ayarlar.json")));
        }
    }
}
