/*
 * Lists the context menu options with their text keys. Only LogOut carries a colour pair, and that
 * pair uses a red accent.
 */
using System.ComponentModel;
using Assistant.Attributes;

namespace Assistant.Data.Enums;

public enum ContextOptionType
{
    [Description("SettingsMenuTitle")]
    Settings,
    [Description("NotificationsSettingsMenuTitle")]
    NotificationsSettings,
    [Description("MoreChangePassword")]
    ChangePassword,
    [Description("LogOut")]
    [ColorHexString("#F44336", "#000000")]
    LogOut,
}
