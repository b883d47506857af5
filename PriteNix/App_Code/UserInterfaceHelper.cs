/*
 * Gives a window's on-screen left and top edges, which WPF's Left and Top do not report while the
 * window is maximized.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace PriteNix.App_Code
{
    public static class UserInterfaceHelper
    {

        public static double GetWindowLeft(Window window)
        {
            // When maximized, Left holds the restore position, so the value is read from a
            // non-public field of Window through reflection.
            if (window.WindowState == WindowState.Maximized)
            {
                return (double)typeof(Window).GetField("_actualLeft", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            }
            else
            {
                return window.Left;
            }
        }

        public static double GetWindowTop(Window window)
        {
            if (window.WindowState == WindowState.Maximized)
            {
                return (double)typeof(Window).GetField("_actualTop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            }
            else
            {
                return window.Top;
            }
        }
    }
}
