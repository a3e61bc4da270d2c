/*
 * Builds the app's startup state: it opens one static Database at a path supplied by the
 * platform's IBilgi service, calls genelayar.Yukle, then shows MainPage inside a NavigationPage.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using SolnoLor.bilgi;

namespace SolnoLor
{
    public partial class App : Application
    {
        public static  Database database;
        public App()
        {
            InitializeComponent();



            // The field is static, so the database is opened only when no earlier App instance has
            // set it.
            if (database == null)
            {
                string path  = DependencyService.Get<IBilgi>(DependencyFetchTarget.GlobalInstance).DatabaseYol();

                // Wait blocks the constructor until the database is assigned, so the later steps
                // run after it exists.
                Task.Run(() =>
                {
                    database = new Database(path);

                }).Wait();
            }

           


         

            genelayar.Yukle();
            

            MainPage = new NavigationPage(new MainPage());

        }

        protected override void OnStart()
        {
            // Handle when your app starts;
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps;
        }

        protected override void OnResume()
        {
            // Handle when your app resumes;
        }
    }
}
