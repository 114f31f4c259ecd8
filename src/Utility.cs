/*
 * Static helpers for an Android Xamarin.Forms app: opening a file or URL in another app, timing an
 * async operation, requesting a runtime permission, and wrapping HTML body content in a page with
 * fixed fonts and a viewport. The members share no state and each works on its own; ViewFile first
 * tries a direct Android view intent and falls back to the Xamarin.Essentials Launcher when
 * starting the activity throws.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Jalmevia.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using CurrentActivity = Plugin.CurrentActivity.CrossCurrentActivity;
using Path = System.IO.Path;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace Jalmevia
{
    public static class Utility
    {
        /// <summary>
        /// Returns false for a blank url without trying anything; otherwise returns true once the
        /// view intent starts, or the Launcher result if starting it throws.
        /// </summary>
        public  static async Task<bool> ViewFile(string url, string suggestedMimeType = null)
        {
            if (string.IsNullOrWhiteSpace(url)) return false;

            var uri = Android.Net.Uri.Parse(url);

            var intent = new Intent(Intent.ActionView, uri);

            if (!string.IsNullOrWhiteSpace(suggestedMimeType))
            {
                intent.SetDataAndType(uri, suggestedMimeType);
            }
            // This check runs after the suggested type is applied, so a .pdf extension overrides
            // it: for "doc.pdf" with suggested "text/plain" the intent ends with application/pdf.
            // ToUpper makes the match case-insensitive, and a url without an extension gives an
            // empty string and no match.
            if (Path.GetExtension(url).ToUpper() == ".PDF")
            {
                intent.SetDataAndType(uri, "application/pdf");
            }

            // SetFlags replaces any flags already on the intent rather than adding to them.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

            try
            {
                CurrentActivity.Current.Activity.StartActivity(intent);
                return true;
            }
            catch (Exception)
            {
                // The device doesn't have the ability to view this file by default,
                //  we'll attempt to open it with Xamarin.Essentials instead.
                return await Xamarin.Essentials.Launcher.TryOpenAsync(new System.Uri(url));
            }
        }

        public static string WebStaticContentBaseUrl
        {
            get => "file:///android_asset/";
        }

        public static async Task OpenUrl(string url)
        {
            try
            {
                await Browser.OpenAsync(url);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }
        /// <summary>
        /// Measures wall-clock time across the whole awaited task, including time spent waiting; if
        /// f throws, the exception propagates and no duration is returned.
        /// </summary>
        public static async Task<TimeSpan> Time(Func<Task> f)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            await f();
            watch.Stop();
            return watch.Elapsed;
        }

        public static async Task<bool> AskPermission(Permission perm)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(perm);
            if (status == PermissionStatus.Granted) return true;

            if (Device.RuntimePlatform == "Android")
            {
                await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(perm);
            }

            var dic = await CrossPermissions.Current.RequestPermissionsAsync(perm);

            // If the result lacks the permission, status keeps the earlier non-granted value, so
            // the method returns false.
            if (dic.ContainsKey(perm))
                status = dic[perm];

            return status == PermissionStatus.Granted;

        }


        /// <summary>
        /// Inserts contentHtml between the body tags with no escaping; the font urls are relative,
        /// so they resolve against the base URL the HTML is loaded with.
        /// </summary>
        public static string WrapHtmlInLayout(string contentHtml) => @"
                <html>
                    <head>
                        <meta name=""viewport"" content=""width=device-width, initial-scale=1"" />
                        <style type=""text/css"">
                            @font-face {
                                font-family: Montserrat-Regular;
                                src: url(""fonts/Montserrat-Regular.ttf"")
                            }
                            @font-face {
                                font-family: Montserrat-Bold;
                                src: url(""fonts/Montserrat-Bold.ttf"")
                            }
                            body {
                                font-family: Montserrat-Regular;
                                margin: 0;
                                padding: 0;
                            }
                            main {
                                padding: 0 10px;
                            }
                        </style>
                    </head>
                    <body>" + contentHtml + "</body>\n                </html>";

    }
}
