/*
 * Searches the local stock table by name, barcode or code, lists the matches sorted by name, and
 * hands the chosen item's barcode to the stokGeri subscriber before closing the page. Finishing
 * the entry and pressing the button run the same search.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolnoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formstokara : ContentPage
    {
        public event EventHandler stokGeri;
        public formstokara()
        {
            InitializeComponent();
        }

        async Task ListeGetir()
        {
            string aranankelime = txtara.Text.ToUpper().Trim().Replace("ı", "I");
            // An empty term returns early and leaves the previous results on screen.
            if (string.IsNullOrEmpty(aranankelime))
            {
                return;
            }
            ListViewStoklar.ItemsSource = null;
            var lst = await App.database.con2.Table<Stok>().Where(l => l.adi.Contains(aranankelime) || l.barkod.Contains(aranankelime) || l.kod.Contains(aranankelime)).OrderBy(s=>s.adi).ToListAsync();
            this.Title = "Sayım Listesi: " + lst.Count.ToString();
            ListViewStoklar.ItemsSource = lst;

            // The select button appears only when the search found at least one item.
            if (lst.Count == 0)
            {
                bntCariSec.IsVisible = false;
            }
            else
            {
                bntCariSec.IsVisible = true;
            }
        }

        private async void txtara_Completed(object sender, EventArgs e)
        {
            await ListeGetir();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await ListeGetir();
        }

        private void txtara_Focused(object sender, FocusEventArgs e)
        {
            // Queued on the main thread so that, once focus handling finishes, the whole current
            // text is selected and typing replaces it.
            this.Dispatcher.BeginInvokeOnMainThread(() => { txtara.CursorPosition = 0; txtara.SelectionLength = txtara.Text?.Length ?? 0; });
        }

        private async void bntCariSec_Clicked(object sender, EventArgs e)
        {
            if (ListViewStoklar.SelectedItem == null)
            {
                return;
            }
            string barkod = (ListViewStoklar.SelectedItem as Stok).barkod;
            // The barcode goes out as the sender argument, and the event args stay empty.
            stokGeri.Invoke(barkod, EventArgs.Empty);
            await Navigation.PopAsync();
        }
    }
}
