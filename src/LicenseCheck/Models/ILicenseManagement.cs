namespace Bellabex.LicenseCheck.Models
{
    /// <summary>
    /// The kiosk's licence: its key and status, and the calls that subscribe and check it.
    /// </summary>
    public interface ILicenseManagement
    {
        string LicenseStatus { get; set; }

        string LicenseKey { get; set; }

        bool LicenseActive { get; set; }

        void SubscribeLicense(string licenseKey);

        void CheckLicense();
    }
}
