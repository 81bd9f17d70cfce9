/*
 * Status values of an update: downloaded, installed, succeeded, failed or queued.
 */
namespace Bellabex.Modules.GenericAdmin.UpdateModel
{
    public enum EUpdateStatus
    {
        Downloaded,
        Installed,
        Succeed,
        Failed,
        Queued
    }
}
