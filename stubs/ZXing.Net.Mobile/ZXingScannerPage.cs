// Stand-in for ZXing.Net.Mobile and ZXing.Net.Mobile.Forms (camera barcode scanner), which are not
// served here. It holds only what the app calls; in place of the camera the page has one Entry,
// and the code typed there comes back as the scan result.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? UseNativeScanning { get; set; }
        public int DelayBetweenContinuousScans { get; set; }
        public int DelayBetweenAnalyzingFrames { get; set; }
        public bool? AutoRotate { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get; set; } = true;

        readonly Entry barkod = new Entry();

        public ZXingScannerPage(ZXing.Mobile.MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            Title = "Barkod Tara";
            // A typed code has no camera image, so it carries no points and no known format.
            barkod.Completed += (s, e) =>
            {
                if (IsScanning && !string.IsNullOrEmpty(barkod.Text))
                    OnScanResult?.Invoke(new Result(barkod.Text, null, null, default(BarcodeFormat)));
            };
            Content = new StackLayout { Children = { barkod } };
        }
    }
}
