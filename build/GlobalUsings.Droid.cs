// Project-level global usings of the Android files (build/Assistant.Droid.csproj).

// .NET Android's implicit usings, beside the SDK's System ones: several activities use [Activity] and other
// Android.App/Android.Widget types without a using line.
global using Android.App;
global using Android.Widget;
global using Bundle = Android.OS.Bundle;

// The RENRILIO Android files that have no using lines of their own
// (006_RENRILIO/src/RENRILIO.Android.Platforms: RenrilioSetup.cs, RenrilioAndroidApplication.cs, Platform/*.cs).
// Not imported whole, since a global using reaches every Android file: Serilog (its Log clashes with Android.Util.Log;
// RenrilioSetup.cs imports it itself) and RENRILIO.Platform (its DeviceInfo clashes with Microsoft.Maui.Devices.DeviceInfo;
// DroidDeviceInfo.cs imports it itself, the other files get the aliases below).
global using Acr.UserDialogs;
global using Microsoft.AppCenter;
global using Microsoft.Extensions.Logging;
global using Microsoft.Maui.ApplicationModel;
global using MvvmCross.Binding.BindingContext;
global using MvvmCross.Binding.Bindings.Target.Construction;
global using MvvmCross.IoC;
global using MvvmCross.Platforms.Android.Core;
global using MvvmCross.Platforms.Android.Presenters;
global using MvvmCross.Platforms.Android.Views;
global using MvvmCross.ViewModels;
global using RENRILIO.Application;
global using RENRILIO.DataBindings.Bindings.Factories;
global using RENRILIO.DeviceServices.Managers;
global using RENRILIO.DeviceServices.Platforms.Droid;
global using RENRILIO.Dialog;
global using RENRILIO.Exceptions;
global using RENRILIO.IoC.Abstract;
global using RENRILIO.Platforms.Droid.DataBindings.Target;
global using RENRILIO.Platforms.Droid.Platform;
global using RENRILIO.Reporting;
global using RENRILIO.Rest;
global using RENRILIO.UI.Platforms.Droid.Bindings;
global using RENRILIO.UI.Platforms.Droid.Converters;
global using RENRILIO.UI.Platforms.Droid.Listeners;
global using RENRILIO.UI.Platforms.Droid.Presenters;
global using Serilog.Extensions.Logging;
global using ConnectivityService = RENRILIO.Platform.ConnectivityService;
global using IConnectivityService = RENRILIO.Platform.IConnectivityService;
global using IDeviceInfo = RENRILIO.Platform.IDeviceInfo;
global using INativeHttpClientHandlerFactory = RENRILIO.Platform.INativeHttpClientHandlerFactory;
global using IScreenBrightness = RENRILIO.Platform.IScreenBrightness;
