/*
 * Gives the shared code Android values: the store link built from the package id, the
 * application's alive flag, process exit, and the font values placed in HTML.
 */
using System;
using Android.App;
using Android.Net.Http;
using Android.Webkit;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.Services;
using Exception = Java.Lang.Exception;
using Object = Java.Lang.Object;
using Runtime = Java.Lang.Runtime;

namespace Assistant.Droid.Platform
{
    public class DroidPlatformService : IPlatformService
    {
        private const string PackageName = "com.alrivel.eassisstant";
        


        public string StoreLink { get => $"https://play.google.com/store/apps/details?id={PackageName}"; }

        public bool IsAppAlive => Application.IsAppAlive;

        public void Quit()
        {
            // Ends the whole process through the Java runtime with exit status 0.
            Runtime.GetRuntime()?.Exit(0);
        }

        public (string genericFont, string invoiceFont, string localInVoiceFont, string invoiceSmallFont) GetPlatformHtmlFonts()
        {
            // Gives two font source values and two size values, in the same order as the named
            // tuple elements.
            return ("url('roboto.ttf')", "url('roboto_bold.ttf')", "1.6em", "1.7rem");
        }
    }
}
