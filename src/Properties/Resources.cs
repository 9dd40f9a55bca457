/*
 * Loads the embedded PNG from the running assembly's manifest each time the property is read, so
 * every read gives a new Image.
 */
using System.Drawing;
using System.Reflection;

namespace LogFinder.Properties
{
    internal static class Resources
    {
        internal static Image PngFile
        {
            get
            {
                return Image.FromStream(Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("LogFinder.Properties.PngFile.png"));
            }
        }
    }
}
