/*
 * Wraps the user dialogs so that confirm and alert dialogs use the app's alert theme unless the
 * caller already chose a style.
 */
using System;
using Acr.UserDialogs;
using Android.App;

namespace Assistant.Droid.Platform
{
    public class AssistantUserDialogsImpl : UserDialogsImpl
    {
        public AssistantUserDialogsImpl(Func<Activity> getTopActivity) : base(getTopActivity)
        {
        }

        public override IDisposable Confirm(ConfirmConfig config)
        {
            // Only fills a missing style, so a style chosen by the caller is kept; this changes
            // the config object that was passed in.
            if(!config.AndroidStyleId.HasValue)
                config.AndroidStyleId = Resource.Style.MyAppAlertDialog_Theme;
            return base.Confirm(config);
        }

        public override IDisposable Alert(AlertConfig config)
        {
            if(!config.AndroidStyleId.HasValue)
                config.AndroidStyleId = Resource.Style.MyAppAlertDialog_Theme;
            return base.Alert(config);
        }
    }
}
