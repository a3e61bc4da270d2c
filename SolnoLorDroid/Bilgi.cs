using System;
using System.IO;
using SolnoLor.bilgi;
using Xamarin.Forms;

[assembly: Dependency(typeof(SolnoLor.Droid.Bilgi))]
namespace SolnoLor.Droid
{
    /// <summary>
    /// Keeps the settings and the database in the app's own folder.
    /// </summary>
    public class Bilgi : IBilgi
    {
        public string GetCihaz()
        {
            return Android.OS.Build.Model;
        }

        public string GetYol()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
        }

        public void Kaydet(string data)
        {
            File.WriteAllText(Path.Combine(GetYol(), "ayarlar.json"), data);
        }

        public string Yukle()
        {
            string dosya = Path.Combine(GetYol(), "ayarlar.json");
            // Nothing saved yet: genelayar.Yukle keeps its defaults on an empty string.
            return File.Exists(dosya) ? File.ReadAllText(dosya) : string.Empty;
        }

        public string DatabaseYol()
        {
            return Path.Combine(GetYol(), "SolnoLor.db3");
        }
    }
}
