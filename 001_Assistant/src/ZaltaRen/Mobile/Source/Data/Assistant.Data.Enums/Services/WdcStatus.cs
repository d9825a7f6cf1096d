/*
 * Two-state Wdc status: empty or filled.
 */
namespace Assistant.Data.Enums.Services;

public enum WdcStatus
{
    Empty,
    Filled
}
