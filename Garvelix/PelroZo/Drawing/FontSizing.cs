namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// Scale applied to font sizes: the reported DPI over the device's own (ScaledRendering.SetDpi
    /// sets it). 1 until then.
    /// </summary>
    internal static class FontSizing
    {
        private static float fontScale = 1f;

        public static float FontScale
        {
            get { return fontScale; }
            set { fontScale = value; }
        }
    }
}
