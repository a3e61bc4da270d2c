/*
 * Downloads the stock list from the server and rebuilds the local STOK table from it.
 * Button_Clicked asks for confirmation, posts to the sayimliste endpoint and stores the parsed
 * reply in the liste field. Only when that succeeds does it call Ekle, which empties both STOK and
 * SAYIM and then inserts each received item with a zero count. Errors are shown in alerts, and the
 * button stays disabled while the work runs.
 */
using Newtonsoft.Json;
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
    public partial class formstokgetir : ContentPage
    {
        /// <summary>
        /// Button_Clicked fills this and Ekle iterates it, and Ekle is only reached once it holds a
        /// non-null list.
        /// </summary>
        List<SolnoLor.model.gelenstok> liste;
        public formstokgetir()
        {
            InitializeComponent();

        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Answering Hayır makes DisplayAlert return false, and the method returns with nothing
            // changed.
            if (await DisplayAlert("Soru", "Stokları Almak İstiyor musunuz ?\n Varsa Yapılan Sayımlar Silinecektir", "Evet", "Hayır") == false)
            {
                return;
            }

            bool hata = false;
            IsBusy = true;
            btngetir.IsEnabled = false;
            string gelen = "";
            try
            {

                var content = await genelayar.client.PostAsync(genelayar.yol + "sayimliste", null);
                gelen = content.Content.ReadAsStringAsync().Result;
                // The server's reply is read as a JSON list of gelenstok; Ekle writes from this
                // field. An error status, or a reply that is no such list, goes to the catch below
                // and the stock and counts are kept.
                content.EnsureSuccessStatusCode();
                liste = JsonConvert.DeserializeObject<List<SolnoLor.model.gelenstok>>(gelen) ?? throw new JsonSerializationException("Stok Listesi Boş Geldi");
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
                btngetir.IsEnabled = true;
            }
            else
            {
                IsBusy = false;
                lblbilgi.Text = "Gelen Stok: (" + liste.Count.ToString() + ")";
                await Ekle();
                await DisplayAlert("Bilgi", "Stoklar Alındı !", "Tamam");
                btngetir.IsEnabled = true;
            }

        }
        private async Task Ekle()
        {
            // Every earlier stock row and count is removed first, so afterwards the tables hold
            // only the rows from liste that were inserted without error.
            await App.database.con2.ExecuteAsync("DELETE FROM STOK");

            await App.database.con2.ExecuteAsync("DELETE FROM SAYIM");

            int adet = 0;
            foreach (var item in liste)
            {
                string ekle = "INSERT INTO STOK (stokno,kod,barkod,adi,dpkod,pkod,elimizdeadet,sayimadet) values(?,?,?,?,?,?,?,0)";
                try
                {
                    // Single and double quotes are stripped from the name. A null adi throws here
                    // and is reported like a failed insert.
                    await App.database.con2.ExecuteAsync(ekle, item.stokno, item.kod, item.barkod, item.adi.Replace("'", "").Replace("\"", ""), item.dpkod, item.pkod, item.elimizdeadet);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Hata", "Hata Oluştu !\n Barkod: " + item.barkod + "\nAdı: " + item.adi + "\nHata:" + ex.Message, "Tamam");
                }
                // Failed rows are counted too, so the label still reaches liste.Count even when
                // alerts were shown.
                adet = adet + 1;
                lblbilgi.Text = "Alınan Stok: " + adet.ToString() + "  /  " + liste.Count();
            }
        }


    }
}
