// Stand-in for the Android launcher, compiled into the app's head: it starts the device with the
// head's own assembly, whose MainLauncher activity it creates.
static class Baslatici
{
    static int Main() => Android.App.Cihaz.Baslat(typeof(Baslatici).Assembly, System.Console.In, System.Console.Out);
}
