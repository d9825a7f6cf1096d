/*
 * Lists the reasons for access denial. QrCode and Device carry no description key.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.CheckAccess;

public enum Reason
{
    [Description("PotamusAccountAbsenceDescriptionText")]
    PotamusAccountAbsence,

    [Description("AppVersionOutDateText")]
    AppVersionOutDate,

    QrCode,

    Device
}
