/*
 * Settings page: fills its entries from genelayar, and on save copies the trimmed entries back and
 * persists them with genelayar.Sakla.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolnoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formayar : ContentPage
    {
        public formayar()
        {
            InitializeComponent();
            txtip.Text = genelayar.ipadresi;
            txtport.Text = genelayar.port;
            txtelterminaliadi.Text = genelayar.elterminaliadi;
        }

        async void kaydettus_Clicked(object sender, EventArgs e)
        {

            // Only an empty or whitespace-only terminal name is rejected, and then nothing is
            // stored or saved.
            if (string.IsNullOrEmpty(txtelterminaliadi.Text.Trim()))
            {
                await DisplayAlert("Hata", "Elterminali adı boş ve diğer elterminalleri ile aynı olamaz", "Tamam");
                return;
            }
            // IP and port are stored as typed, with no format check.
            genelayar.port = txtport.Text.Trim();
            genelayar.ipadresi = txtip.Text.Trim();
            genelayar.elterminaliadi = txtelterminaliadi.Text.Trim();

            genelayar.Sakla();
            await DisplayAlert("Bilgi", "Kayıt Yapıldı !", "Tamam");


        }
    }
}
