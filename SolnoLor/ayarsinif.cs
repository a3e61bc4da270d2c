/*
 * Keeps the server address, port and terminal name as static settings, builds the base URL from
 * them, and loads or saves them as JSON through a platform service got from DependencyService.
 * ayarsinif is only the JSON shape that the static values are copied into and out of.
 */
using System.Net.Http;

namespace SolnoLor
{
    public class ayarsinif
    {
        public string port { get; set; } = "8080";
        public string ipadresi { get; set; } = "192.168.1.121";
        public string elterminaliadi { get; set; } = "";
    }

    public static class genelayar
    {
        public static string yol
        {
            get { return "http://" + ipadresi + ":" + port + "/"; }
        }
        public static string port { get; set; } = "8080";
        public static string ipadresi { get; set; } = "192.168.1.121";
        public static string elterminaliadi { get; set; } = "";

        public static HttpClient client { get; set; } = new HttpClient();

        public static void Yukle()
        {
            string j = Xamarin.Forms.DependencyService.Get<SolnoLor.bilgi.IBilgi>().Yukle();
            // HttpClient refuses this change once it has sent a request, so Yukle must run before
            // client is used.
            client.MaxResponseContentBufferSize = 9999999;

            // An empty string means nothing is stored, so the defaults stay.
            if (j != string.Empty)
            {
                ayarsinif j_cevap = Newtonsoft.Json.JsonConvert.DeserializeObject<ayarsinif>(j);
                ipadresi = j_cevap.ipadresi;
                port = j_cevap.port;
                elterminaliadi = j_cevap.elterminaliadi;
            }
            
        }


        public static void Sakla()
        {

            ayarsinif cevap = new ayarsinif()
            {
                port = port,
                ipadresi = ipadresi,
                elterminaliadi = elterminaliadi
            };


            string j = Newtonsoft.Json.JsonConvert.SerializeObject(cevap);

            Xamarin.Forms.DependencyService.Get<SolnoLor.bilgi.IBilgi>().Kaydet(j);
        
        }
    
    }
}
