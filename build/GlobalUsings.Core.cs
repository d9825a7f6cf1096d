// Project-level global usings of the RENRILIO core files that have no using lines of their own
// (006_RENRILIO/src/RENRILIO/App.cs).
global using MvvmCross.Navigation;
global using MvvmCross.Plugin.Messenger;
global using MvvmCross.ViewModels;
global using Microsoft.Maui.ApplicationModel;
global using RENRILIO.Application;
global using RENRILIO.Authorization.Managers;
global using RENRILIO.Authorization.Services;
global using RENRILIO.DeviceServices.Managers;
global using RENRILIO.ExceptionHandlers;
global using RENRILIO.Exceptions;
global using RENRILIO.IoC.Abstract;
global using RENRILIO.Messengers;
global using RENRILIO.MVVM.Navigation.Managers;
global using RENRILIO.MVVM.Navigation.Providers;
global using RENRILIO.Permissions;
global using RENRILIO.Reporting;
global using RENRILIO.Rest;
global using Helpers = RENRILIO.Common.Helpers;
global using INativeHttpClientHandlerFactory = RENRILIO.Platform.INativeHttpClientHandlerFactory;
