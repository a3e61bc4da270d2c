// Stand-in for an Android device (no Android workload is served here). Launching creates the
// MainLauncher activity on the one main thread and calls its OnCreate. The screen is text: when the
// app is quiet the current page is printed, then one command a line is read:
//   sec N            taps row N of the list
//   yaz AD METİN     types METİN into the Entry named AD
//   tamam AD         presses Enter in the Entry named AD
//   bas METİN        taps the button or toolbar item with that text
//   geri             the back button
// An alert is printed with its buttons, and the next line answers it with a button's text.
// The end of input quits.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android.App
{
    public static class Cihaz
    {
        static Application uygulama;

        internal static void Yukle(Application application) => uygulama = application;

        public static int Baslat(Assembly paket, TextReader girdi, TextWriter cikti)
        {
            var anaIs = new AnaIs();
            SynchronizationContext.SetSynchronizationContext(anaIs);
            var uyarilar = new ConcurrentQueue<AlertArguments>();
            MessagingCenter.Subscribe<Page, AlertArguments>(anaIs, Page.AlertSignalName, (sayfa, uyari) => uyarilar.Enqueue(uyari));

            var tur = paket.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            try
            {
                ((Activity)Activator.CreateInstance(tur)).Olustur(null);
                while (true)
                {
                    while (anaIs.Kuyruk.TryTake(out var is1)) is1();
                    var sayfa = uygulama?.MainPage is NavigationPage nav ? nav.CurrentPage : uygulama?.MainPage;
                    if (sayfa == null) return 0;
                    // The page is on screen, so what it asks of the platform (its alerts) is sent.
                    uygulama.MainPage.IsPlatformEnabled = sayfa.IsPlatformEnabled = true;
                    if (uyarilar.TryPeek(out var uyari))
                    {
                        cikti.WriteLine("*** " + uyari.Title + ": " + uyari.Message);
                        cikti.WriteLine(string.Join(" ", new[] { uyari.Accept, uyari.Cancel }.Where(d => d != null).Select(d => "[" + d + "]")));
                        var cevap = girdi.ReadLine()?.Trim();
                        if (cevap == null) return 0;
                        if (cevap != uyari.Accept && cevap != uyari.Cancel) continue;
                        uyarilar.TryDequeue(out _);
                        uyari.SetResult(cevap == uyari.Accept);
                    }
                    else if (anaIs.Bekleyen > 0)
                    {
                        anaIs.Kuyruk.Take()();
                    }
                    else
                    {
                        Ekran.Ciz(sayfa, cikti);
                        var komut = girdi.ReadLine();
                        if (komut == null) return 0;
                        if (!Ekran.Calistir(sayfa, komut.Trim(), uygulama, cikti)) return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                cikti.WriteLine("Uygulama durdu: " + ex);
                return 1;
            }
        }
    }

    // The main thread's queue: async void handlers are counted while they run, so the screen waits
    // for them before it reads the next command.
    sealed class AnaIs : SynchronizationContext
    {
        public readonly BlockingCollection<Action> Kuyruk = new BlockingCollection<Action>();
        int bekleyen;

        public int Bekleyen => Volatile.Read(ref bekleyen);

        public override void Post(SendOrPostCallback d, object state) => Kuyruk.Add(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref bekleyen);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref bekleyen);
            Kuyruk.Add(() => { });
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    static class Ekran
    {
        public static void Ciz(Page sayfa, TextWriter cikti)
        {
            cikti.WriteLine("=== " + sayfa.Title + " ===");
            if (sayfa.ToolbarItems.Count > 0)
                cikti.WriteLine("Araçlar: " + string.Join(" ", sayfa.ToolbarItems.Select(t => "[" + t.Text + "]")));
            var adlar = Adlar(sayfa);
            foreach (var gorunum in Gorunenler(sayfa))
            {
                switch (gorunum)
                {
                    case Label etiket when !string.IsNullOrEmpty(etiket.Text):
                        cikti.WriteLine(etiket.Text);
                        break;
                    case Entry giris:
                        cikti.WriteLine((adlar.TryGetValue(giris, out var ad) ? ad : "?") + " = " + giris.Text);
                        break;
                    case Button dugme:
                        cikti.WriteLine("[" + dugme.Text + "]" + (dugme.IsEnabled ? "" : " (kapalı)"));
                        break;
                    case ListView liste:
                        int sira = 0;
                        foreach (var oge in liste.ItemsSource ?? new object[0])
                            cikti.WriteLine(++sira + ") " + Satir(liste, oge));
                        break;
                }
            }
        }

        // A row drawn through the list's own ItemTemplate and bindings: the texts of its labels.
        static string Satir(ListView liste, object oge)
        {
            if (!(liste.ItemTemplate?.CreateContent() is ViewCell hucre)) return oge?.ToString();
            hucre.BindingContext = oge;
            return string.Join(" | ", Altlar(hucre.View).OfType<Label>().Select(l => l.Text).Where(m => !string.IsNullOrEmpty(m)));
        }

        static IEnumerable<View> Gorunenler(Page sayfa) =>
            sayfa is ContentPage icerik ? Altlar(icerik.Content) : Enumerable.Empty<View>();

        // Visible views in order; a list's header comes before its rows, which Satir draws.
        static IEnumerable<View> Altlar(View gorunum)
        {
            if (gorunum == null || !gorunum.IsVisible) yield break;
            if (gorunum is ListView liste && liste.Header is View baslik)
                foreach (var alt in Altlar(baslik)) yield return alt;
            yield return gorunum;
            var icindekiler = gorunum is Layout<View> yerlesim ? yerlesim.Children
                : gorunum is ContentView kap ? new[] { kap.Content } : Enumerable.Empty<View>();
            foreach (var cocuk in icindekiler)
                foreach (var alt in Altlar(cocuk)) yield return alt;
        }

        // The page's x:Name fields, by the view they hold.
        static Dictionary<Element, string> Adlar(Page sayfa)
        {
            var adlar = new Dictionary<Element, string>();
            for (var t = sayfa.GetType(); t != typeof(Page); t = t.BaseType)
                foreach (var alan in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (alan.GetValue(sayfa) is Element e && !adlar.ContainsKey(e)) adlar[e] = alan.Name;
            return adlar;
        }

        // Runs one command; false when the app is closed.
        public static bool Calistir(Page sayfa, string komut, Application uygulama, TextWriter cikti)
        {
            var parca = komut.Split(new[] { ' ' }, 2);
            var arg = parca.Length > 1 ? parca[1] : "";
            var gorunenler = Gorunenler(sayfa).ToList();
            var adlar = Adlar(sayfa);
            Entry Giris(string ad) => gorunenler.OfType<Entry>().FirstOrDefault(g => adlar.TryGetValue(g, out var a) && a == ad);
            switch (parca[0])
            {
                case "sec":
                    var liste = gorunenler.OfType<ListView>().FirstOrDefault();
                    var ogeler = liste?.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    if (int.TryParse(arg, out var sira) && sira >= 1 && sira <= ogeler.Count)
                        liste.NotifyRowTapped(sira - 1, null);
                    else cikti.WriteLine("Böyle bir satır yok: " + arg);
                    return true;
                case "yaz":
                    var yazilacak = arg.Split(new[] { ' ' }, 2);
                    var giris = Giris(yazilacak[0]);
                    if (giris != null) giris.Text = yazilacak.Length > 1 ? yazilacak[1] : "";
                    else cikti.WriteLine("Böyle bir giriş yok: " + yazilacak[0]);
                    return true;
                case "tamam":
                    var tamam = Giris(arg);
                    if (tamam != null) tamam.SendCompleted();
                    else cikti.WriteLine("Böyle bir giriş yok: " + arg);
                    return true;
                case "bas":
                    var arac = sayfa.ToolbarItems.FirstOrDefault(t => t.Text == arg);
                    var dugme = gorunenler.OfType<Button>().FirstOrDefault(d => d.Text == arg);
                    if (arac != null) ((IMenuItemController)arac).Activate();
                    else if (dugme != null && dugme.IsEnabled) dugme.SendClicked();
                    else cikti.WriteLine("Basılacak düğme yok: " + arg);
                    return true;
                case "geri":
                    return uygulama.MainPage.SendBackButtonPressed();
                default:
                    cikti.WriteLine("Bilinmeyen komut: " + komut);
                    return true;
            }
        }
    }
}
