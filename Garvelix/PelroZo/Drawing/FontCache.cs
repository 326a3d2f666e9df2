using System;
using System.Drawing;

namespace Garvelix.PelroZo.Drawing
{
    /// <summary>
    /// The fonts of one map paint or render, made from a base size in points (scaled by
    /// FontSizing.FontScale) and created on first use. Dispose releases them.
    /// </summary>
    internal class FontCache : IDisposable
    {
        public const float DefaultFontSize = 8f;

        private readonly float size;
        private Font largeFont;

        public FontCache(float size)
        {
            this.size = size;
        }

        /// <summary>
        /// Bold, a quarter larger than the base size: area and region labels.
        /// </summary>
        public Font LargeFont
        {
            get
            {
                if (largeFont == null)
                    largeFont = new Font(FontFamily.GenericSansSerif, size * 1.25f * FontSizing.FontScale, FontStyle.Bold);
                return largeFont;
            }
        }

        public void Dispose()
        {
            if (largeFont != null)
            {
                largeFont.Dispose();
                largeFont = null;
            }
        }
    }
}
