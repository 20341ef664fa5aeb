// Stand-in for the iTextSharp 5 members iTextSharp.text.Rectangle, PageSize, Element, IElement,
// Font and Paragraph, written from the project's callers (AssinadorLaudo, AssinadorErrata).
using System;

namespace iTextSharp.text
{
    /// <summary>Marker for what ColumnText.AddElement accepts (Paragraph, PdfPTable).</summary>
    public interface IElement { }

    public class Rectangle
    {
        public const int NO_BORDER = 0;
        internal float Left, Bottom, Right, Top;

        public Rectangle(float llx, float lly, float urx, float ury)
        {
            // This stub sorts the corners, so Width and Height are never negative. iTextSharp's
            // own Rectangle keeps the corners as passed until Normalize is called.
            Left = Math.Min(llx, urx); Right = Math.Max(llx, urx);
            Bottom = Math.Min(lly, ury); Top = Math.Max(lly, ury);
        }

        public float Width => Right - Left;
        public float Height => Top - Bottom;
        public int Border { get; set; }
    }

    public static class PageSize
    {
        public static readonly Rectangle A4 = new Rectangle(0, 0, 595, 842);
    }

    public static class Element
    {
        public const int ALIGN_CENTER = 1;
    }

    public class Font
    {
        internal readonly pdf.BaseFont BaseFont;
        internal readonly float Size;
        internal int R, G, B;

        public Font(pdf.BaseFont bf, float size) { BaseFont = bf; Size = size; }

        public void SetColor(int red, int green, int blue) { R = red; G = green; B = blue; }
    }

    public class Paragraph : IElement
    {
        internal readonly string Text;
        internal readonly Font Font;

        public Paragraph(string text, Font font) { Text = text ?? ""; Font = font; }
    }
}
