/*
 * Stand-in for the Windows shell's file-type icons (SHGetFileInfo), which cannot be had here:
 * every extension gets a blank icon of the asked size.
 */
using System.Drawing;

namespace Common.IconUtility
{
    public enum IconSize
    {
        Large,
        Small
    }

    public class IconHandler
    {
        public static Icon IconFromExtension(string extension, IconSize size)
        {
            int pixels = size == IconSize.Small ? 16 : 32;
            using (Bitmap blank = new Bitmap(pixels, pixels))
                return Icon.FromHandle(blank.GetHicon());
        }
    }
}
