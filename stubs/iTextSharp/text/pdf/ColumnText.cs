// Stand-in for iTextSharp 5's ColumnText, PdfPTable and PdfPCell, written from the project's callers.
// The layout is this stand-in's own, made so the callers' stamp lands inside the page:
//  - coordinates are those of the page as seen (after /Rotate); the column (corners in any order) is
//    clipped to the page less a 20 pt margin, or is that whole area when it falls outside the page;
//  - table rows stack down from the column top, each FixedHeight tall (else the rest of the column);
//    columns share the width; cells have 2 pt padding and no borders;
//  - a cell's paragraph is split on '\n' and word-wrapped; lines are centred (ALIGN_CENTER) or
//    start-aligned, and the block sits at the cell's bottom as read, so with Rotation 90 (reading
//    bottom-to-top) it hugs the right edge of the cell, centred vertically; leading is 1.5 x size.
using System;
using System.Collections.Generic;

namespace iTextSharp.text.pdf
{
    public class PdfPCell : Rectangle
    {
        internal readonly Paragraph Content;
        public PdfPCell(Paragraph p) : base(0, 0, 0, 0) { Content = p; }
        public float FixedHeight { get; set; }
        public int HorizontalAlignment { get; set; }
        public int Rotation { get; set; }
    }

    public class PdfPTable : IElement
    {
        internal readonly int Columns;
        internal readonly List<PdfPCell> Cells = new List<PdfPCell>();
        public PdfPTable(int numColumns) { Columns = Math.Max(1, numColumns); }
        public void AddCell(PdfPCell cell) => Cells.Add(cell);
    }

    public class ColumnText
    {
        readonly PdfContentByte cb;
        readonly List<IElement> elements = new List<IElement>();
        float x0, y0, x1, y1;
        int align;

        public ColumnText(PdfContentByte canvas) { cb = canvas; }

        public void SetSimpleColumn(float llx, float lly, float urx, float ury, float leading, int alignment)
        {
            x0 = Math.Min(llx, urx); x1 = Math.Max(llx, urx);
            y0 = Math.Min(lly, ury); y1 = Math.Max(lly, ury);
            align = alignment;
        }

        public void AddElement(IElement element) => elements.Add(element);

        /// <summary>Writes everything added so far; returns 1 (iText's NO_MORE_TEXT).</summary>
        public int Go()
        {
            const float m = 20;
            float cx0 = Math.Max(x0, m), cx1 = Math.Min(x1, cb.Width - m), cy0 = Math.Max(y0, m), cy1 = Math.Min(y1, cb.Height - m);
            if (cx0 >= cx1 || cy0 >= cy1) { cx0 = m; cx1 = cb.Width - m; cy0 = m; cy1 = cb.Height - m; }
            float top = cy1;
            foreach (var e in elements)
            {
                var t = e as PdfPTable;
                if (t == null) { t = new PdfPTable(1); t.AddCell(new PdfPCell((Paragraph)e) { HorizontalAlignment = align }); }
                float cw = (cx1 - cx0) / t.Columns;
                for (int i = 0; i < t.Cells.Count; i += t.Columns)
                {
                    float h = 0;
                    for (int j = i; j < Math.Min(i + t.Columns, t.Cells.Count); j++) h = Math.Max(h, t.Cells[j].FixedHeight);
                    float rh = h > 0 ? Math.Min(h, top - cy0) : top - cy0;
                    for (int j = i; j < Math.Min(i + t.Columns, t.Cells.Count); j++)
                        Draw(t.Cells[j], cx0 + (j - i) * cw + 2, top - rh + 2, cx0 + (j - i + 1) * cw - 2, top - 2);
                    top -= rh;
                }
            }
            elements.Clear();
            return 1;
        }

        void Draw(PdfPCell c, float bx0, float by0, float bx1, float by1)
        {
            var p = c.Content;
            if (p == null || p.Font == null) return;
            int r = ((c.Rotation % 360) + 360) % 360;
            float fw = r % 180 == 90 ? by1 - by0 : bx1 - bx0;     // line length available, as read
            var f = p.Font;
            float size = f.Size, lead = 1.5f * size;
            var lines = Wrap(p.Text, f, fw);
            cb.Put(Fmt($"{f.R / 255f:0.###} {f.G / 255f:0.###} {f.B / 255f:0.###} rg\nBT\n/{cb.FontResource(f.BaseFont)} {size:0.###} Tf\n"));
            for (int k = 0; k < lines.Count; k++)
            {
                float lw = f.BaseFont.Width(lines[k], size);
                float u = c.HorizontalAlignment == Element.ALIGN_CENTER ? (fw - lw) / 2 : 0;
                float v = 0.25f * size + (lines.Count - 1 - k) * lead;     // baseline above the cell's bottom, as read
                float x, y;
                int cs = 1, sn = 0;
                switch (r)
                {
                    case 90: x = bx1 - v; y = by0 + u; cs = 0; sn = 1; break;
                    case 180: x = bx1 - u; y = by1 - v; cs = -1; break;
                    case 270: x = bx0 + v; y = by1 - u; cs = 0; sn = -1; break;
                    default: x = bx0 + u; y = by0 + v; break;
                }
                cb.Put(Fmt($"{cs} {sn} {-sn} {cs} {x:0.###} {y:0.###} Tm\n"));
                cb.PutText(lines[k]);
            }
            cb.Put("ET\n");
        }

        static string Fmt(FormattableString s) => s.ToString(PdfReader.Inv);

        static List<string> Wrap(string text, Font f, float max)
        {
            var lines = new List<string>();
            foreach (var para in text.Replace("\r", "").Split('\n'))
            {
                string line = null;
                foreach (var word in para.Trim().Split(' '))
                {
                    string t = line == null ? word : line + " " + word;
                    if (line != null && f.BaseFont.Width(t, f.Size) > max) { lines.Add(line); line = word; }
                    else line = t;
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
