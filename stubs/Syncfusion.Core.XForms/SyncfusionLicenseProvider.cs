// Stand-in for Syncfusion.Licensing: the app registers its licence key; the stand-ins need none.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey) { }
    }
}
