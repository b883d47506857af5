namespace PriteNix.Class
{
    /// <summary>
    /// The home-app names that the configuration stores in HA0. Lockdown is the name that
    /// BarcodeHelper.GetSimpleTask turns into the LCK0 setting.
    /// </summary>
    public static class AppName
    {
        public const string Lockdown = "VALBERIO Lockdown";
        public const string AppLync = "AppLync";
        public const string Launcher3 = "Launcher3";
        public const string DCSuite = "DCSuite";
    }
}
