using System;
using System.Text;

/// <summary>
/// This is where we will store all locally referenced global variables.
/// </summary>
namespace PriteNix.App_Code
{
    /// <summary>
    /// This is where we will store all locally referenced global variables.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Path to where the executable is located.
        /// </summary>
        public static string exePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "") + "\\";
        /// <summary>
        /// The name of the executable
        /// </summary>
        public static string exeName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// The filename of the executable.
        /// </summary>
        public static string exeFileName = System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// The version number of the assembly.
        /// </summary>
        private static readonly Version versionObj = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        /// <summary>
        /// The full version number with the major, minor, and build numbers.
        /// </summary>
        public static string version = new StringBuilder()
                                        .Append("v")
                                        .Append(versionObj.Major.ToString())
                                        .Append(".")
                                        .Append(versionObj.Minor.ToString())
                                        .Append(".")
                                        .Append(versionObj.Build.ToString())
                                        .ToString();
        /// <summary>
        /// The current device's display's total height.
        /// </summary>
        public static double deviceHeight = System.Windows.SystemParameters.PrimaryScreenHeight;
        /// <summary>
        /// The current device's display's total width.
        /// </summary>
        public static double deviceWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
        /// <summary>
        /// The current height of the Main Canvas.
        /// </summary>
        public static double mainCanvasHeight = 0;
        /// <summary>
        /// The current width of the Main Canvas.
        /// </summary>
        public static double mainCanvasWidth = 0;
        /// <summary>
        /// The currently saved configuration file.
        /// </summary>
        public static SellaVio.DataObjects.NamedConfiguration currentlySavedConfig = null;
    }
}
