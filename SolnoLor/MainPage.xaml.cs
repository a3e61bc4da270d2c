/*
 * Shows a menu list bound to a static collection of entries and opens the matching page when a row
 * is picked. The selection handler checks each entry's id rather than its row position, calls one
 * of five private helpers that each push a new page onto the navigation stack, and then clears the
 * selection.
 */
using SolnoLor.bilgi;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace SolnoLor
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            // Binds to the shared static list, so every MainPage instance shows the same entries.
            ListViewMenu.ItemsSource = menudata.menulist;

        }

        private async void AyarAc()
        {
            await Navigation.PushAsync(new formayar());
        }

        private async void StoklariGetir()
        {
            await Navigation.PushAsync(new formstokgetir());
        }
        private async void SayimEkrani()
        {
            await Navigation.PushAsync(new formsayim());
        }

        private async void SayimListesi()
        {
            await Navigation.PushAsync(new formsayimliste());
        }

        private async void SayimGonder()
        {
            await Navigation.PushAsync(new formstokgonder());
        }
        private void ListViewMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this event again with null, which this check
            // skips; clearing also lets the same row be tapped again.
            if (e.SelectedItem != null)
            {
                menuliste al = e.SelectedItem as menuliste;
                // Dispatch is by id, not by row order: the second row, "Sayım Listesi", has id 3
                // and so opens SayimListesi.
                if (al.id == 5)
                {
                    AyarAc();
                }

                if (al.id == 1)
                {
                    StoklariGetir();
                }

                if (al.id == 0)
                {
                    SayimEkrani();
                }
                if (al.id == 3)
                {
                    SayimListesi();
                }

                if (al.id == 2)
                {
                    SayimGonder();
                }

                ((ListView)sender).SelectedItem = null;
            }
        }
    }

    public class menuliste
    {
        public string adi { get; set; }
        public string resim { get; set; }
        public int id { get; set; }
        public menuliste()
        {
            id = 0; 
            adi = ""; 
            resim = "";
        }


    }

    public class menudata
    {
        /// <summary>
        /// Ids appear in row order 0, 3, 1, 2, 5, and each one is matched by a branch in
        /// ListViewMenu_ItemSelected.
        /// </summary>
        public static ObservableCollection<menuliste> menulist = new ObservableCollection<menuliste>()
        {
            new menuliste ()
            {
                adi="Sayım", resim="sayim.png",id=0
            },
             new menuliste ()
            {
                adi="Sayım Listesi", resim="list.png",id=3
            },
             new menuliste ()
            {
                adi="Stokları Getir", resim="download.png",id=1
            },
             new menuliste ()
            {
                adi="Stokları Yükle", resim="upload.png",id=2
            },
             new menuliste ()
            {
                adi="Ayarlar", resim="ayar.png",id=5
            }
        };
    }


}
