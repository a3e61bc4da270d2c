/*
 * Runs a stock-count screen where the user finds an item by barcode, by a "?"-prefixed stock
 * number, through a search page or with the camera scanner, then enters a counted quantity and
 * saves or deletes it. Every lookup path ends in StokAra, which first checks the Sayim table for
 * an existing count and otherwise falls back to the Stok table with a count of 0. StokAra fills
 * the shared field sayilan, which Kaydet writes with InsertOrReplaceAsync and btnsil_Clicked
 * deletes, so a search must succeed before saving or deleting acts on anything.
 */
using SolnoLor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using static SolnoLor.App;

namespace SolnoLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class formsayim : ContentPage
	{
        /// <summary>
        /// Record for the item on screen; null until a search succeeds, and reset at each new
        /// search and after a delete.
        /// </summary>
        Sayim sayilan = null;
        /// <summary>
        /// Kept in a field so the scan-result handler can stop scanning on the same page it
        /// created.
        /// </summary>
        ZXingScannerPage scanPage;
        public formsayim ()
		{
			InitializeComponent ();
		}
       
        async Task Kaydet()
        {
            // Before StokAra has loaded an item there is nothing to save, so the call does
            // nothing.
            if (sayilan == null) { return; }
            try
            {
                // Parsing uses the current culture; empty or non-numeric text such as "abc" throws
                // and reaches the catch, which also catches a failing database write and shows the
                // same alert.
                var deger = double.Parse(stokadet.Text.Trim());
                // Zero passes this check and can be stored; only negatives such as -1 are
                // rejected.
                if (deger < 0) {
                    await DisplayAlert("Hata", "Lütfen 0' dan Büyük Sayı Giriniz", "Tamam");
                    return;
                }
                
                sayilan.sayimadet = deger;
                await App.database.con2.InsertOrReplaceAsync(sayilan);
                // After a save, focus returns to the search box for the next item, and delete is
                // offered because the record is now in the table.
                txtara.Focus();
                btnsil.IsVisible = true;
            }
            catch
            {
                await DisplayAlert("Hata", "Lütfen Geçerli Sayı Giriniz", "Tamam");
            }
        }
        private async void btnkaydet_Clicked(object sender, EventArgs e)
        {
            await Kaydet();
        }

        async Task StokAra() {
            // The previous item is cleared first so a failed search leaves nothing for Kaydet or
            // delete to act on.
            sayilan = null;
            stokadi.Text = "";
            stokkod.Text = "";
            stokadet.Text = "";
            btnsil.IsVisible = false;
            if (string.IsNullOrEmpty(txtara.Text.Trim())) {
                await DisplayAlert("Hata", "Lütfen Birşeyler Yazın !", "Tamam");
                txtara.Focus();
                return;
            }
            Sayim bilgi = null;
            Stok stokbilgi = null;
            if (txtara.Text.StartsWith("?")) //Stok Numarasına göre arama
            {
                // Text after "?" is the stock number, e.g. "?125" looks up stokno 125. It is parsed
                // before the query, which cannot call int.Parse; text that is no number finds nothing.
                if (int.TryParse(txtara.Text.Replace("?", ""), out int stokno))
                    bilgi = await App.database.con2.Table<Sayim>().FirstOrDefaultAsync(stok => stok.stokno == stokno);
            }
            else //Barkoda göre arama
            {
                // The typed text is upper-cased and any dotless "ı" becomes "I" before comparing,
                // so a match needs the stored barcode in that same form.
                bilgi = await App.database.con2.Table<Sayim>().FirstOrDefaultAsync(stok => stok.barkod == txtara.Text.ToUpper().Replace("ı", "I"));
            }
            if (bilgi != null)
            {
                stokadi.Text = bilgi.adi;
                stokkod.Text = bilgi.kod;
                stokadet.Text = bilgi.sayimadet.ToString();
                // sayilan was reset at the start of the search, so a new Sayim is normally built
                // here and filled field by field from the found row.
                if (sayilan == null) sayilan = new Sayim();
                sayilan.barkod = bilgi.barkod;
                sayilan.dpkod = bilgi.dpkod;
                sayilan.pkod = bilgi.pkod;
                sayilan.dpkod= bilgi.dpkod;
                sayilan.adi = bilgi.adi;
                sayilan.kod = bilgi.kod;
                sayilan.stokno = bilgi.stokno;
                sayilan.sayimadet = bilgi.sayimadet;
                stokadet.Focus(); 
                btnsil.IsVisible = true;
            }
            else
            {
                // No count exists yet, so the same key is looked up among the stock cards.
                if (txtara.Text.StartsWith("?")) //Stok Numarasına göre arama
                {
                    if (int.TryParse(txtara.Text.Replace("?", ""), out int stokno))
                        stokbilgi = await App.database.con2.Table<Stok>().FirstOrDefaultAsync(stok => stok.stokno == stokno);
                }
                else //Barkoda göre arama
                {
                    stokbilgi = await App.database.con2.Table<Stok>().FirstOrDefaultAsync(stok => stok.barkod == txtara.Text.ToUpper().Replace("ı", "I"));
                }
                if (stokbilgi != null)
                {
                    stokadi.Text = stokbilgi.adi;
                    stokkod.Text = stokbilgi.kod;
                    // A stock card without a count starts at 0, and delete stays hidden because
                    // nothing is stored in the count table until Kaydet runs.
                    stokadet.Text ="0";
                    if (sayilan == null) sayilan = new Sayim();
                    sayilan.barkod = stokbilgi.barkod;
                    sayilan.dpkod = stokbilgi.dpkod;
                    sayilan.pkod = stokbilgi.pkod;
                    sayilan.dpkod = stokbilgi.dpkod;
                    sayilan.adi = stokbilgi.adi;
                    sayilan.kod = stokbilgi.kod;
                    sayilan.stokno = stokbilgi.stokno;
                    sayilan.sayimadet = 0;
                    stokadet.Focus();
                }
                else
                {
                    btnsil.IsVisible = false;
                    await DisplayAlert("Hata", "Stok Kartı Bulunamadı !", "Tamam");
                    txtara.Focus();
                }
            }
            
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            await StokAra();
        }

        private async void txtara_Completed_1(object sender, EventArgs e)
        {
            await StokAra();
        }

        private async void stokadet_Completed(object sender, EventArgs e)
        {
            await Kaydet();
        }

        private void stokadet_Focused(object sender, FocusEventArgs e)
        {
            // Selection is posted to the main thread after focus so the whole value is selected
            // and typing replaces it, e.g. "12" gives cursor 0 and selection length 2.
            Dispatcher.BeginInvokeOnMainThread(() => {
                stokadet.CursorPosition = 0;
                stokadet.SelectionLength = stokadet.Text != null ? stokadet.Text.Length : 0;
            });
           
        }

        private void txtara_Focused(object sender, FocusEventArgs e)
        {
            Dispatcher.BeginInvokeOnMainThread(() => {
                txtara.CursorPosition = 0;
                txtara.SelectionLength = txtara.Text != null ? txtara.Text.Length : 0;
            }); 
        }
        async void GeriCariArama(object sender, EventArgs e)
        {

            if (sender != null)
            {
                // The value handed back by the search page arrives as the sender and its text is
                // used as the search term; blank values start no search.
                string cariKod = sender.ToString();
                if (cariKod.Trim() != "")
                {
                    txtara.Text = cariKod;
                    await StokAra();
                }
            }
        }
        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            var sayfa = new formstokara();
            // The handler is attached before pushing so a pick on the search page runs a search
            // back here.
            sayfa.stokGeri += GeriCariArama;
            await Navigation.PushAsync(sayfa);
        }

        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            MobileBarcodeScanningOptions tarayici = new MobileBarcodeScanningOptions();
            tarayici.PossibleFormats = new List<ZXing.BarcodeFormat>()
                {
                  ZXing.BarcodeFormat.All_1D,
                  ZXing.BarcodeFormat.QR_CODE,
                  ZXing.BarcodeFormat.DATA_MATRIX,
                  ZXing.BarcodeFormat.AZTEC,
                  ZXing.BarcodeFormat.PDF_417

                };
            tarayici.UseNativeScanning = false;
            // Both delays are in milliseconds, so results and analysed frames come at most about
            // once a second.
            tarayici.DelayBetweenContinuousScans = 1000;
            tarayici.DelayBetweenAnalyzingFrames = 1000;
            tarayici.AutoRotate = true;
            scanPage = new ZXingScannerPage(tarayici, null);

            scanPage.OnScanResult += (result) =>
                {
                    // Stop scanning
                    scanPage.IsScanning = false;
                    // The scanner page is popped before searching so the found item or any alert
                    // shows on this page.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PopAsync();
                        txtara.Text = result.Text;
                        await StokAra();
                    });
                };
            await Navigation.PushAsync(scanPage);
        }

        private async void btnsil_Clicked(object sender, EventArgs e)
        {
            // "Tamam" returns true and deletes; "Vazgeç" leaves everything as it is.
            var sonuc = await DisplayAlert("Soru", "Sayımdan Silmek İstiyor musunuz ?", "Tamam", "Vazgeç");
            if (sonuc) {
                // After deleting the on-screen record the form and sayilan are cleared, so a later
                // save needs a new search.
                await App.database.con2.DeleteAsync(sayilan);
                txtara.Focus();
                sayilan = null;
                stokadi.Text = "";
                stokkod.Text = "";
                stokadet.Text = "";
                btnsil.IsVisible = false;
            }
        }
    }
    
}
