using System;
using System.Drawing;
using Lanrono.Drawing;

namespace Lanrono.DemoTest1.Shaders
{
    /// <summary>
    /// Draws its text from a small built-in pixel font, centred on a canvas of width x height cells
    /// that is stretched over the frame; letters are size canvas rows tall.
    /// </summary>
    public abstract class TextShader : Shader
    {
        private const string Glyphs = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789:.";

        // Five columns by seven rows a glyph, one bit a pixel, the top left pixel highest.
        private static readonly long[] bitmaps =
        {
            0x3A31FC631, 0x7A31F463E, 0x3A308422E, 0x7A318C63E, 0x7E10F421F, 0x7E10F4210, 0x3A30BC62E, 0x4631FC631,
            0x38842108E, 0x1C4210A4C, 0x4654C5251, 0x42108421F, 0x4775AC631, 0x4639ACE31, 0x3A318C62E, 0x7A31F4210,
            0x3A318D64D, 0x7A31F5251, 0x3E107043E, 0x7C8421084, 0x46318C62E, 0x46318C544, 0x4631AD6AA, 0x462A22A31,
            0x462A21084, 0x7C222221F, 0x3A33AE62E, 0x11842108E, 0x3A211111F, 0x78217043E, 0x08CA97C42, 0x7E1E0862E,
            0x3A10F462E, 0x7C2222108, 0x3A317462E, 0x3A317842E, 0x008401080, 0x00000018C,
        };

        private readonly float size, ratio;
        private readonly int width, height;

        /// <param name="ratio">Scales the letters' width against the font's own proportions.</param>
        protected TextShader(string text, float size, int width, int height, float ratio)
        {
            Text = text;
            this.size = size;
            this.width = width;
            this.height = height;
            this.ratio = ratio;
        }

        public string Text { get; set; }

        /// <summary>Draws the text moved by (x, y) canvas cells, each letter in the colour given for its index.</summary>
        protected void Draw(Color[,] frame, float x, float y, Func<int, Color> colorOf)
        {
            int frameWidth = frame.GetLength(0), frameHeight = frame.GetLength(1);
            float pixelHeight = size / 7, pixelWidth = pixelHeight * ratio;
            // A letter takes five font columns and one more for the gap after it.
            float left = (width - (Text.Length * 6 - 1) * pixelWidth) / 2 + x;
            float top = (height - size) / 2 + y;
            for (int frameY = 0; frameY < frameHeight; frameY++)
            {
                int row = (int)MathF.Floor(((frameY + 0.5f) * height / frameHeight - top) / pixelHeight);
                if (row < 0 || row >= 7)
                {
                    continue;
                }
                for (int frameX = 0; frameX < frameWidth; frameX++)
                {
                    int column = (int)MathF.Floor(((frameX + 0.5f) * width / frameWidth - left) / pixelWidth);
                    int letter = column / 6, glyph = column >= 0 && letter < Text.Length ? Glyphs.IndexOf(char.ToUpperInvariant(Text[letter])) : -1;
                    if (glyph >= 0 && column % 6 < 5 && (bitmaps[glyph] >> (34 - row * 5 - column % 6) & 1) == 1)
                    {
                        frame[frameX, frameY] = colorOf(letter);
                    }
                }
            }
        }
    }
}
