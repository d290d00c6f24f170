/*
 * Outcome categories that an installation event can be reported with.
 */
namespace CalriRa.Core
{
    public enum InstallEventType
    {
        Error,
        Reboot,
        Warning,
        Success,
        Exception
    }
}
