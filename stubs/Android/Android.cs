// Stand-in for the Android platform types that the Android head uses (Mono.Android is not served
// here): only the members that MainActivity, the IBilgi implementation and Resource.Designer.cs call.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        // What the device does when it launches the activity.
        internal void Olustur(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }
}

namespace Android.OS
{
    public class Bundle { }

    public static class Build
    {
        public static string Model => Environment.MachineName;
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // The generated Resource class has no ids of its own to update.
        public static void UpdateIdValues() { }
    }
}
