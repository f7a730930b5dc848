using System.Drawing;

namespace XENAX_Ethernet_Installer.Properties
{
    /// <summary>
    /// The program's pictures. The logo is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Teldedex_Science_Logo { get; } = new Bitmap(542, 97);
    }
}
