// Stand-in for the members of Mono.Android that src/ calls. The "device" starts no other app: an
// activity keeps the last intent it was asked to start, which is what a viewer app would receive.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Net
{
    public sealed class Uri
    {
        readonly string uriString;

        Uri(string uriString) => this.uriString = uriString;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uriString;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearWhenTaskReset = 0x80000,
        NewTask = 0x10000000,
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri data)
        {
            Action = action;
            Data = data;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }
}

namespace Android.App
{
    public class Activity
    {
        /// <summary>The last intent started, as the app that takes it would receive it.</summary>
        public Android.Content.Intent LastIntent { get; private set; }

        public void StartActivity(Android.Content.Intent intent) => LastIntent = intent;
    }
}
