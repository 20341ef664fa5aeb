// Stand-in for iTextSharp 5's PdfStamper, PdfContentByte, PdfSignatureAppearance and BaseFont,
// written from the project's callers. Only the append-mode signing path exists: the stamper keeps
// the page stamps and, when MakeSignature.SignDetached calls it, writes the original bytes followed
// by one incremental update (limits: see PdfReader.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace iTextSharp.text.pdf
{
    public class BaseFont
    {
        public const string CP1252 = "Cp1252";
        public const bool NOT_EMBEDDED = false;
        internal readonly string Name;

        static readonly string[] Standard = { "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique",
            "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
            "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic" };

        // Times-Roman advance widths (1/1000 em) for ' ' .. '~'.
        static readonly short[] Times = {
            250, 333, 408, 500, 500, 833, 778, 180, 333, 333, 500, 564, 250, 333, 250, 278,
            500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 278, 278, 564, 564, 564, 444,
            921, 722, 667, 667, 722, 611, 556, 722, 722, 333, 389, 722, 611, 889, 722, 722,
            556, 722, 667, 556, 611, 722, 722, 944, 722, 722, 611, 333, 278, 333, 469, 500,
            333, 444, 500, 444, 500, 444, 333, 500, 500, 278, 278, 500, 278, 778, 500, 500,
            500, 500, 333, 389, 278, 500, 500, 722, 500, 500, 444, 480, 200, 480, 541 };

        BaseFont(string name) { Name = name; }

        public static BaseFont CreateFont(string name, string encoding, bool embedded)
        {
            // Only the twelve Latin standard Type 1 fonts are accepted here, so Symbol and
            // ZapfDingbats are refused as well. The embedded argument is ignored. iTextSharp's
            // CreateFont can also load TrueType, OpenType and Type 1 font files and other
            // encodings.
            if (Array.IndexOf(Standard, name) < 0)
                throw new NotSupportedException("BaseFont stand-in: only the standard Latin Type 1 fonts are supported, not '" + name + "'");
            if (!string.Equals(encoding, CP1252, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("BaseFont stand-in: only the Cp1252 encoding is supported");
            return new BaseFont(name);
        }

        /// <summary>Approximate width in points: Times-Roman metrics (accents stripped), Courier fixed.</summary>
        internal float Width(string s, float size)
        {
            float w = 0;
            foreach (char ch in s)
            {
                char c = ch.ToString().Normalize(NormalizationForm.FormD)[0];
                // iTextSharp measures each font with its own AFM widths. Here Helvetica and the
                // bold and italic Times faces all use Times-Roman widths, and a character outside
                // ' '..'~' after FormD decomposition counts 500 units. For example, "Ab" at 10 pt
                // gives (722 + 500) * 10 / 1000 = 12.22 points.
                w += Name.StartsWith("Courier", StringComparison.Ordinal) ? 600 : c >= ' ' && c <= '~' ? Times[c - ' '] : 500;
            }
            return w * size / 1000;
        }
    }

    public class PdfContentByte
    {
        internal readonly MemoryStream Ops = new MemoryStream();
        internal readonly Dictionary<string, string> Fonts = new Dictionary<string, string>();  // BaseFont name -> resource name
        internal readonly float Width, Height;     // the page as seen (rotation applied)
        readonly HashSet<string> taken;

        internal PdfContentByte(PdfReader reader, PdfReader.PageInfo pg)
        {
            float[] b = pg.Crop ?? pg.Media;
            bool side = pg.Rotate % 180 != 0;
            Width = side ? b[3] - b[1] : b[2] - b[0];
            Height = side ? b[2] - b[0] : b[3] - b[1];
            var fonts = reader.Get((reader.Get(pg.Resources) as Dict)?.G("Font")) as Dict;
            taken = new HashSet<string>(fonts?.Keys ?? Enumerable.Empty<string>());
        }

        public void BeginText() => Put("BT\n");
        public void EndText() => Put("ET\n");

        internal void Put(string s) { foreach (char c in s) Ops.WriteByte((byte)c); }

        internal void PutText(string s)
        {
            Ops.WriteByte((byte)'(');
            foreach (byte c in Encoding.GetEncoding(1252).GetBytes(s))
            {
                if (c == '(' || c == ')' || c == '\\') Ops.WriteByte((byte)'\\');
                if (c == '\r') Put("\\r"); else Ops.WriteByte(c);
            }
            Put(") Tj\n");
        }

        internal string FontResource(BaseFont bf)
        {
            if (Fonts.TryGetValue(bf.Name, out var n)) return n;
            int i = 1;
            while (taken.Contains(n = "FSt" + i)) i++;
            taken.Add(n);
            return Fonts[bf.Name] = n;
        }
    }

    public class PdfSignatureAppearance
    {
        public enum RenderingMode { DESCRIPTION }
        internal readonly PdfStamper Stamper;
        internal PdfSignatureAppearance(PdfStamper s) { Stamper = s; }
        /// <summary>Kept only: the signature is always invisible.</summary>
        public RenderingMode SignatureRenderingMode { get; set; }
    }

    public class PdfStamper
    {
        readonly PdfReader reader;
        readonly Stream os;
        readonly SortedDictionary<int, PdfContentByte> over = new SortedDictionary<int, PdfContentByte>();
        bool closed;

        PdfStamper(PdfReader r, Stream s) { reader = r; os = s; SignatureAppearance = new PdfSignatureAppearance(this); }

        public PdfSignatureAppearance SignatureAppearance { get; }

        /// <summary>Only append mode exists; pdfVersion and tempFile are ignored.</summary>
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile, bool append)
        {
            if (!append) throw new NotSupportedException("PdfStamper stand-in: only append mode (incremental update) is supported");
            return new PdfStamper(reader ?? throw new ArgumentNullException(nameof(reader)), os ?? throw new ArgumentNullException(nameof(os)));
        }

        public PdfContentByte GetOverContent(int pageNum)
        {
            if (closed) throw new InvalidOperationException("PdfStamper stand-in: the stamper is closed");
            // A page number outside 1..NumberOfPages throws ArgumentOutOfRangeException here,
            // while iTextSharp's GetOverContent returns null for it.
            var pg = reader.Page(pageNum);
            if (!over.TryGetValue(pageNum, out var cb)) over[pageNum] = cb = new PdfContentByte(reader, pg);
            return cb;
        }

        static Name N(string s) => new Name(s);
        static byte[] Bytes(string s) => s.Select(c => (byte)c).ToArray();

        /// <summary>
        /// Writes original bytes + one incremental update carrying the stamps and an invisible signature
        /// field whose /Contents holds <paramref name="reserve"/> bytes; <paramref name="sign"/> gets the whole
        /// file and the /ByteRange and returns the DER signature. Flushes, never closes, the output stream.
        /// </summary>
        internal void SignAndClose(string subFilter, int reserve, Func<byte[], long[], byte[]> sign)
        {
            if (closed) throw new InvalidOperationException("PdfStamper stand-in: the stamper is closed");
            closed = true;
            var R = reader;
            var dirty = new SortedDictionary<int, object>();
            int next = R.NextNumber;
            Func<object, Ref> add = o => { var r = new Ref(next++, 0); dirty[r.Num] = o; return r; };

            Ref q = null;
            var fontRefs = new Dictionary<string, Ref>();
            foreach (var kv in over)
            {
                var pg = R.Page(kv.Key);
                float[] b = pg.Crop ?? pg.Media;
                // Maps the page as seen (origin bottom-left after /Rotate) to user space.
                FormattableString cm = pg.Rotate == 90 ? $"0 1 -1 0 {b[2]} {b[1]}" : pg.Rotate == 180 ? $"-1 0 0 -1 {b[2]} {b[3]}"
                    : pg.Rotate == 270 ? $"0 -1 1 0 {b[0]} {b[3]}" : (FormattableString)$"1 0 0 1 {b[0]} {b[1]}";
                var stamp = Bytes("\nQ\nq " + cm.ToString(PdfReader.Inv) + " cm\n")
                    .Concat(kv.Value.Ops.ToArray()).Concat(Bytes("Q\n")).ToArray();
                q = q ?? add(new PStream(new Dict(), Bytes("q\n")));
                var contents = new List<object> { q };
                object old = pg.D.G("Contents");
                if (R.Get(old) is List<object> arr) contents.AddRange(arr); else if (old != null) contents.Add(old);
                contents.Add(add(new PStream(new Dict(), stamp)));
                pg.D["Contents"] = contents;
                // A private copy of the effective (maybe inherited or indirect) resources, with the fonts added.
                var res = Copy(R.Get(pg.Resources));
                var fonts = Copy(R.Get(res.G("Font")));
                foreach (var f in kv.Value.Fonts)
                {
                    if (!fontRefs.TryGetValue(f.Key, out var fr))
                        fontRefs[f.Key] = fr = add(new Dict { { "Type", N("Font") }, { "Subtype", N("Type1") }, { "BaseFont", N(f.Key) }, { "Encoding", N("WinAnsiEncoding") } });
                    fonts[f.Value] = fr;
                }
                res["Font"] = fonts;
                pg.D["Resources"] = res;
                dirty[pg.R.Num] = pg.D;
            }

            // The invisible signature field (merged with its widget) on page 1, listed in /AcroForm.
            var catRef = (Ref)R.Trailer["Root"];
            var cat = (Dict)R.Get(catRef);
            Dict acro;
            if (cat.G("AcroForm") is Ref ar) dirty[ar.Num] = acro = (Dict)R.Get(ar);
            else { cat["AcroForm"] = acro = cat.G("AcroForm") as Dict ?? new Dict(); dirty[catRef.Num] = cat; }
            var fields = new List<object>(R.Get(acro.G("Fields")) as List<object> ?? new List<object>());
            var names = new HashSet<string>(fields.Select(f => ((R.Get(f) as Dict)?.G("T") as PStr)?.Text));
            int k = 1;
            while (names.Contains("Signature" + k)) k++;
            var p1 = R.Page(1);
            var sigRef = new Ref(next++, 0);
            var ap = add(new PStream(new Dict { { "Type", N("XObject") }, { "Subtype", N("Form") }, { "BBox", Zeros() } }, new byte[0]));
            var field = add(new Dict { { "FT", N("Sig") }, { "Type", N("Annot") }, { "Subtype", N("Widget") },
                { "T", new PStr(Bytes("Signature" + k)) }, { "Rect", Zeros() }, { "F", 132L }, { "P", p1.R }, { "V", sigRef },
                { "AP", new Dict { { "N", ap } } } });
            fields.Add(field);
            acro["Fields"] = fields;
            acro["SigFlags"] = 3L;
            var annots = new List<object>(R.Get(p1.D.G("Annots")) as List<object> ?? new List<object>()) { field };
            p1.D["Annots"] = annots;
            dirty[p1.R.Num] = p1.D;

            // Serialize the update.
            byte[] orig = R.Buf;
            var w = new Out(orig.Length);
            if (orig.Length > 0 && orig[orig.Length - 1] != '\n' && orig[orig.Length - 1] != '\r') w.Put("\n");
            var xref = new SortedDictionary<int, long>();
            foreach (var kv in dirty)
            {
                xref[kv.Key] = w.Pos;
                w.Put($"{kv.Key} {R.GenOf(kv.Key)} obj\n");
                w.W(kv.Value);
                w.Put("\nendobj\n");
            }
            xref[sigRef.Num] = w.Pos;
            var now = DateTimeOffset.Now;
            string tz = now.Offset == TimeSpan.Zero ? "Z" : (now.Offset < TimeSpan.Zero ? "-" : "+") + now.Offset.ToString("hh\\'mm\\'");
            w.Put($"{sigRef.Num} 0 obj\n<</Type/Sig/Filter/Adobe.PPKLite/SubFilter/{subFilter}/M");
            w.W(new PStr(Bytes("D:" + now.ToString("yyyyMMddHHmmss", PdfReader.Inv) + tz)));
            w.Put("/ByteRange ");
            long brPos = w.Pos;
            w.Put(new string(' ', 48) + "/Contents ");
            long cPos = w.Pos;
            w.Put("<" + new string('0', reserve * 2) + ">>>\nendobj\n");

            long xrefPos = w.Pos;
            w.Put("xref\n");
            var nums = xref.Keys.ToList();
            for (int i = 0, j; i < nums.Count; i = j + 1)
            {
                for (j = i; j + 1 < nums.Count && nums[j + 1] == nums[j] + 1; j++) { }
                w.Put($"{nums[i]} {j - i + 1}\n");
                for (int e = i; e <= j; e++) w.Put($"{xref[nums[e]]:D10} {R.GenOf(nums[e]):D5} n\r\n");
            }
            var t = new Dict { { "Size", (long)next }, { "Root", catRef } };
            foreach (var key in new[] { "Info", "ID" }) if (R.Trailer.ContainsKey(key)) t[key] = R.Trailer[key];
            t["Prev"] = R.LastXref;
            w.Put("trailer\n");
            w.W(t);
            w.Put($"\nstartxref\n{xrefPos}\n%%EOF\n");

            byte[] all = orig.Concat(w.Ms.ToArray()).ToArray();
            long c1 = cPos + reserve * 2 + 2;
            var range = new[] { 0, cPos, c1, all.Length - c1 };
            var br = Bytes($"[0 {range[1]} {range[2]} {range[3]}]");
            Array.Copy(br, 0, all, brPos, br.Length);
            byte[] sig = sign(all, range);
            // iTextSharp reports an oversized signature with an IOException. Here it is an
            // InvalidOperationException, raised after the sign callback has already run and before
            // anything is written to the output stream.
            if (sig.Length > reserve)
                throw new InvalidOperationException($"MakeSignature stand-in: the signature ({sig.Length} bytes) does not fit the reserved {reserve} bytes");
            var hex = Bytes(BitConverter.ToString(sig).Replace("-", ""));
            Array.Copy(hex, 0, all, cPos + 1, hex.Length);
            os.Write(all, 0, all.Length);
            os.Flush();
        }

        static List<object> Zeros() => new List<object> { 0L, 0L, 0L, 0L };
        static Dict Copy(object d) { var c = new Dict(); if (d is Dict s) foreach (var kv in s) c[kv.Key] = kv.Value; return c; }

        /// <summary>Serializer for the update; positions are absolute file offsets.</summary>
        sealed class Out
        {
            public readonly MemoryStream Ms = new MemoryStream();
            readonly long start;
            public Out(long start) { this.start = start; }
            public long Pos => start + Ms.Position;
            public void Put(string s) { foreach (char c in s) Ms.WriteByte((byte)c); }

            public void W(object o)
            {
                switch (o)
                {
                    case null: Put("null"); break;
                    case bool b: Put(b ? "true" : "false"); break;
                    case long l: Put(l.ToString(PdfReader.Inv)); break;
                    case double d: Put(d.ToString("0.######", PdfReader.Inv)); break;
                    case Ref r: Put($"{r.Num} {r.Gen} R"); break;
                    case PStr s: Put("<" + BitConverter.ToString(s.B).Replace("-", "") + ">"); break;
                    case Name n:
                        Put("/");
                        foreach (char c in n.V)
                            Put(c < '!' || c > '~' || "()<>[]{}/%#".IndexOf(c) >= 0 ? "#" + ((int)c).ToString("X2") : c.ToString());
                        break;
                    case List<object> a:
                        Put("[");
                        for (int i = 0; i < a.Count; i++) { if (i > 0) Put(" "); W(a[i]); }
                        Put("]");
                        break;
                    case Dict d:
                        Put("<<");
                        foreach (var kv in d) { W(new Name(kv.Key)); Put(" "); W(kv.Value); Put("\n"); }
                        Put(">>");
                        break;
                    case PStream st:
                        st.D["Length"] = (long)st.Data.Length;
                        W(st.D);
                        Put("\nstream\n");
                        Ms.Write(st.Data, 0, st.Data.Length);
                        Put("\nendstream");
                        break;
                    default: throw new InvalidOperationException("PdfStamper stand-in: cannot write " + o.GetType());
                }
            }
        }
    }
}
