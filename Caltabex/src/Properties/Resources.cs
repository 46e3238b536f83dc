/*
 * Each image and icon is loaded once, in the static initializer, from a manifest resource of this
 * assembly named by its file name.
 */
using System.Drawing;
using System.IO;

namespace Caltabex.Properties
{
    internal static class Resources
    {
        internal static Bitmap Explorer { get; } = new Bitmap(Load("Explorer.png"));
        internal static Bitmap About { get; } = new Bitmap(Load("About.png"));
        internal static Bitmap Restart { get; } = new Bitmap(Load("Restart.png"));
        internal static Icon cydato { get; } = new Icon(Load("cydato.ico"));
        internal static Icon cydatoErr { get; } = new Icon(Load("cydatoErr.ico"));

        /// <summary>
        /// Returns null when the assembly has no resource of that exact name.
        /// </summary>
        static Stream Load(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream(name);
        }
    }
}
