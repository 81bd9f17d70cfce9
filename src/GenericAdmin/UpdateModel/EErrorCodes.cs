/*
 * Error numbers set on the client; CheckUpdate reports any failure as NoNetwork.
 */
namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public static class EErrorCodes
    {
        public static int NoNetwork = 10;
    }
}
