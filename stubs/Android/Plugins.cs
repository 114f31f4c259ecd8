// Stand-in for the Xam.Plugin.Connectivity, Plugin.Permissions and Plugin.CurrentActivity members
// that src/ calls. The device is online until IsConnected is switched off; it holds the permissions
// granted so far and answers a request with the status set in RequestAnswer.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Connectivity
{
    public class Connectivity
    {
        public bool IsConnected { get; set; } = true;
    }

    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }
}

namespace Plugin.CurrentActivity
{
    public class CurrentActivity
    {
        public Android.App.Activity Activity { get; set; } = new Android.App.Activity();
    }

    public static class CrossCurrentActivity
    {
        public static CurrentActivity Current { get; } = new CurrentActivity();
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Calendar, Camera, Contacts, Location, Microphone, Phone, Photos, Reminders, Sensors, Sms, Storage }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public class Permissions
    {
        public HashSet<Permission> Granted { get; } = new HashSet<Permission>();

        /// <summary>What the user answers to a request.</summary>
        public PermissionStatus RequestAnswer { get; set; } = PermissionStatus.Denied;


        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
            Task.FromResult(Granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);

        /// <summary>
        /// This stub always answers true. On Android, the plugin asks the system whether a
        /// rationale should be shown, and the answer depends on the user's earlier replies.
        /// </summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) => Task.FromResult(true);

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var result = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                if (RequestAnswer == PermissionStatus.Granted) Granted.Add(permission);
                result[permission] = RequestAnswer;
            }
            return Task.FromResult(result);
        }
    }

    public static class CrossPermissions
    {
        public static Permissions Current { get; } = new Permissions();
    }
}
