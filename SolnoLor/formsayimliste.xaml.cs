/*
 * Loads every Sayim row through the con2 connection, sorted by barkod, binds them to the list view
 * and shows how many there are in the page title.
 */
using SolnoLor.model;
using System;
using System.Data;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SolnoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class formsayimliste : ContentPage
    {
        public formsayimliste()
        {
            InitializeComponent();
            // Blocks until loading finishes, so the list and title are filled before the
            // constructor returns.
            Task.Run(async () => await ListeGetir()).Wait();
        }

        private async Task ListeGetir()
        {

            ListViewStoklar.ItemsSource = null;
            System.Collections.Generic.List <Sayim> rslist = await App.database.con2.Table<Sayim>().OrderBy(s => s.barkod).ToListAsync();


            // With three rows the title reads "Sayım Listesi: 3"; an empty table gives 0.
            Title = "Sayım Listesi: " + rslist.Count.ToString();

            ListViewStoklar.ItemsSource = rslist;
        }
    }
}
