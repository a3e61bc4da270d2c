/*
 * Uploads this terminal's local counts to the server in two stages. The click handler confirms
 * first. SayimSil then posts the terminal name to the sayimsil endpoint, and only if that returns
 * a success status does GonderStok read every SAYIM row ordered by barkod and post each one to
 * sayimstokal as form fields. Each failed post shows its own alert, and the loop carries on with
 * the next row. GonderStok returns false if any row failed, which suppresses the final success
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolnoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formstokgonder : ContentPage
    {
        public formstokgonder()
        {
            InitializeComponent();
        }

        private async void btngetir_Clicked(object sender, EventArgs e)
        {
          

            if (await DisplayAlert("Soru", "Sayımları Göndermek İstiyor musunuz ?" , "Evet", "Hayır") == false)
            {
                return;
            }

            // Clearing comes first so the uploads below replace this terminal's earlier counts on
            // the server rather than add to them; if it fails, nothing is uploaded.
            if (await SayimSil() == false) { return; }

            // Success is shown only when every row was sent.
            if (await GonderStok())
                await DisplayAlert("Bilgi", "Sayımlar Gönderildi !", "Tamam");

       
           
        }
        /// <summary>
        /// Returns true only when the post completed with a success status. Any exception or error
        /// status shows an alert and returns false.
        /// </summary>
        private async Task<bool> SayimSil()
        {
            IsBusy = true;
            bool hata = false;
            var liste = await App.database.con2.Table<Sayim>().OrderBy(s => s.barkod).ToListAsync();
            string gelen = "";

            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>
               {
                    new KeyValuePair<string, string>("elterminaliadi", genelayar.elterminaliadi )

               };

            var cont = new FormUrlEncodedContent(values);
            try
            {

                var content = await genelayar.client.PostAsync(genelayar.yol + "sayimsil", cont);
                gelen = content.Content.ReadAsStringAsync().Result;
                content.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                gelen = ex.Message;
                hata = true;
            }
            if (hata)
            {
                IsBusy = false;
                await DisplayAlert("Hata", "Hata Oluştu !\n" + gelen, "Tamam");

            }
            IsBusy = false;
            return !hata;
        }


        private async Task<bool> GonderStok()
        {
            IsBusy = true;
            bool hata = false;
            // Starts true and is only ever set to false, so one failed row makes the whole result
            // false even if later rows succeed.
            bool gonderildi = true;
            var alliste = await App.database.con2.Table<Sayim>().OrderBy(s => s.barkod).ToListAsync();
            string al = "";
            var adet = 0;
            foreach (var item in alliste)
            {
                // Reset for each row so that a failure on one item does not carry over to the
                // next.
                hata = false;
                // The count is formatted with the current culture and any comma becomes a dot, so
                // 2,5 is sent as 2.5.
                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("elterminaliadi", genelayar.elterminaliadi),
                     new KeyValuePair<string, string>("stokno", item.stokno.ToString()),
                    new KeyValuePair<string, string>("barkod", item.barkod.ToString()),
                    new KeyValuePair<string, string>("kod", item.kod.ToString()),
                    new KeyValuePair<string, string>("adi", item.adi.ToString()),
                    new KeyValuePair<string, string>("adet", item.sayimadet.ToString().Replace(",",".")),


                };

                var cont = new FormUrlEncodedContent(values);
                try
                {

                    var content = await genelayar.client.PostAsync(genelayar.yol + "sayimstokal", cont);
                    al = content.Content.ReadAsStringAsync().Result;
                    // An error status is a failed item too.
                    content.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    al = ex.Message;
                    hata = true;
                }
                if (hata)
                {
                    gonderildi = false;
                    // The busy indicator is turned off before the alert and is not turned back on
                    // for the remaining rows.
                    IsBusy = false;
                    await DisplayAlert("Hata", "Hata Oluştu !\n" + al, "Tamam");

                }
                // Failed rows are counted as well, so the label shows progress through the list
                // rather than the number that arrived.
                adet = adet + 1;
                lblbilgi.Text = "Gönderilen Stok: " + adet.ToString() + "  /  " + alliste.Count();
            }
            IsBusy = false;
            return gonderildi;
        }


    }
}
