/*
 * The launcher's activity: on creation it sets up Xamarin.Forms with itself and the saved state,
 * then loads a new shared App.
 */
using Android.App;
using Android.OS;

namespace SolnoLor.Droid
{
    [Activity(Label = "SolnoLor", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }
    }
}
