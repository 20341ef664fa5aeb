// Stand-in for iTextSharp 5's iTextSharp.text.pdf.PdfReader (plus the small PDF object model the
// other stand-in files share), written from the project's callers (AssinadorLaudo, AssinadorErrata).
//
// Limits of this stand-in library as a whole:
//  - Reads only PDFs with classic cross-reference tables ("xref" ... "trailer", following /Prev).
//    Files whose startxref points at a cross-reference stream (PDF 1.5 compressed xref / object
//    streams), hybrid files (/XRefStm) and encrypted files are refused with NotSupportedException.
//  - No repair of damaged files: a wrong xref offset or a syntax error throws InvalidDataException.
//  - Writing exists only for signing in append mode: PdfStamper.CreateSignature(..., append: true)
//    then MakeSignature.SignDetached write the original bytes unchanged plus ONE incremental update
//    (page stamps, an invisible signature field on page 1, the CMS/CAdES signature).
//  - Stamps use the standard Type 1 fonts (not embedded, WinAnsiEncoding); text is measured with
//    Times-Roman metrics (Courier: fixed pitch); the layout is this stand-in's own (see ColumnText).
//  - No CRL/OCSP/timestamp clients, no visible signature appearance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text;

namespace iTextSharp.text.pdf
{
    internal sealed class Name { public readonly string V; public Name(string v) { V = v; } }
    internal sealed class Ref { public readonly int Num, Gen; public Ref(int n, int g) { Num = n; Gen = g; } }
    internal sealed class PStream { public readonly Dict D; public readonly byte[] Data; public PStream(Dict d, byte[] data) { D = d; Data = data; } }
    internal sealed class Dict : Dictionary<string, object> { public object G(string k) => TryGetValue(k, out var v) ? v : null; }

    internal sealed class PStr
    {
        public readonly byte[] B;
        public PStr(byte[] b) { B = b; }
        /// <summary>
        /// Bytes without the FE FF marker are read as Latin-1 here. iTextSharp's PdfString decodes
        /// them as PDFDocEncoding, which maps some bytes (for example 0x80 to 0x9F) to other
        /// characters.
        /// </summary>
        public string Text => B.Length >= 2 && B[0] == 0xFE && B[1] == 0xFF
            ? Encoding.BigEndianUnicode.GetString(B, 2, B.Length - 2) : PdfReader.L1(B, 0, B.Length);
    }

    public class PdfReader
    {
        internal sealed class PageInfo { public Ref R; public Dict D; public float[] Media, Crop; public int Rotate; public object Resources; }

        internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        internal readonly byte[] Buf;
        internal readonly Dict Trailer;      // the newest trailer
        internal readonly long LastXref;     // offset named by the last startxref
        internal readonly List<PageInfo> Pages = new List<PageInfo>();
        readonly Dictionary<int, long> offs = new Dictionary<int, long>();   // -1 = free
        readonly Dictionary<int, int> gens = new Dictionary<int, int>();
        readonly Dictionary<int, object> cache = new Dictionary<int, object>();

        public PdfReader(byte[] pdf)
        {
            Buf = pdf ?? throw new ArgumentNullException(nameof(pdf));
            int sx = -1;
            // The last startxref is found by scanning backwards through the whole buffer. When it
            // is missing or points at the wrong place, this stub throws InvalidDataException,
            // while iTextSharp rebuilds the cross-reference by scanning the file for objects.
            for (int i = Buf.Length - 9; i >= 0 && sx < 0; i--) if (Match(i, "startxref")) sx = i;
            if (sx < 0) throw Err(Buf.Length, "no startxref found");
            int p = sx + 9;
            LastXref = Convert.ToInt64(ParseObj(ref p));
            var seen = new HashSet<long>();
            for (long x = LastXref; x >= 0 && seen.Add(x);)
            {
                Dict t = ReadXref((int)x);
                if (Trailer == null) Trailer = t;
                if (t.ContainsKey("XRefStm"))
                    throw new NotSupportedException("PdfReader stand-in: hybrid files with cross-reference streams (/XRefStm) are not supported");
                x = t.G("Prev") is object prev ? Convert.ToInt64(prev) : -1;
            }
            // An encrypted file throws NotSupportedException here. iTextSharp instead decrypts it,
            // trying an empty user password when none is given.
            if (Trailer.ContainsKey("Encrypt")) throw new NotSupportedException("PdfReader stand-in: encrypted PDFs are not supported");
            var root = Get(Trailer.G("Root")) as Dict ?? throw Err(LastXref, "trailer has no /Root catalog");
            var top = root.G("Pages") as Ref ?? throw Err(LastXref, "catalog has no /Pages reference");
            AddPages(top, null, null, 0, null);
        }

        public int NumberOfPages => Pages.Count;

        public Rectangle GetPageSizeWithRotation(int index)
        {
            var pg = Page(index);
            var m = pg.Media;
            return pg.Rotate % 180 == 0 ? new Rectangle(m[0], m[1], m[2], m[3]) : new Rectangle(m[1], m[0], m[3], m[2]);
        }

        /// <summary>Nothing to release: the reader works on the caller's byte array.</summary>
        public void Close() { }

        internal PageInfo Page(int n)
        {
            if (n < 1 || n > Pages.Count) throw new ArgumentOutOfRangeException(nameof(n), n, "page number must be 1.." + Pages.Count);
            return Pages[n - 1];
        }

        /// <summary>First object number free for new objects: /Size, or past the highest number listed.</summary>
        internal int NextNumber => Math.Max(Convert.ToInt32(Get(Trailer.G("Size"))), offs.Count == 0 ? 1 : offs.Keys.Max() + 1);

        internal int GenOf(int num) => gens.TryGetValue(num, out var g) ? g : 0;

        void AddPages(Ref r, float[] media, float[] crop, int rot, object res)
        {
            var d = Get(r) as Dict ?? throw Err(0, "page tree node " + r.Num + " is not a dictionary");
            if (d.G("MediaBox") is object m) media = Box(m);
            if (d.G("CropBox") is object c) crop = Box(c);
            if (d.G("Rotate") is object ro) rot = ((Convert.ToInt32(Get(ro)) % 360) + 360) % 360;
            if (d.ContainsKey("Resources")) res = d["Resources"];
            if (Get(d.G("Kids")) is List<object> kids)
                foreach (var k in kids) AddPages((Ref)k, media, crop, rot, res);
            else
                Pages.Add(new PageInfo { R = r, D = d, Media = media ?? throw Err(0, "page " + r.Num + " has no /MediaBox"), Crop = crop, Rotate = rot, Resources = res });
        }

        float[] Box(object o)
        {
            var a = (List<object>)Get(o);
            var v = new float[4];
            for (int i = 0; i < 4; i++) v[i] = Convert.ToSingle(Get(a[i]), Inv);
            return new[] { Math.Min(v[0], v[2]), Math.Min(v[1], v[3]), Math.Max(v[0], v[2]), Math.Max(v[1], v[3]) };
        }

        Dict ReadXref(int pos)
        {
            int p = pos;
            SkipWs(ref p);
            if (!Match(p, "xref"))
                throw new NotSupportedException("PdfReader stand-in: the cross-reference section at offset " + pos +
                    " is not a classic 'xref' table; cross-reference streams (PDF 1.5+) are not supported");
            p += 4;
            while (true)
            {
                object tok = ParseObj(ref p);
                if ("trailer".Equals(tok)) break;
                long start = (long)tok, count = (long)ParseObj(ref p);
                for (long i = 0; i < count; i++)
                {
                    long off = (long)ParseObj(ref p), gen = (long)ParseObj(ref p);
                    object kind = ParseObj(ref p);
                    int num = (int)(start + i);
                    if (offs.ContainsKey(num)) continue;       // a newer section already said
                    offs[num] = "n".Equals(kind) ? off : -1;
                    gens[num] = (int)gen;
                }
            }
            return ParseObj(ref p) as Dict ?? throw Err(p, "trailer is not a dictionary");
        }

        internal object Get(object o) => o is Ref r ? GetObject(r.Num) : o;

        object GetObject(int num)
        {
            if (cache.TryGetValue(num, out var o)) return o;
            if (!offs.TryGetValue(num, out long off) || off < 0) return null;
            int p = (int)off;
            object n = ParseObj(ref p); ParseObj(ref p);
            if (!(n is long ln) || ln != num || !"obj".Equals(ParseObj(ref p))) throw Err(off, "object " + num + " is not at its xref offset");
            o = ParseObj(ref p);
            if (o is Dict d)
            {
                SkipWs(ref p);
                if (Match(p, "stream"))
                {
                    p += 6;
                    if (Buf[p] == '\r') p++;
                    if (Buf[p] == '\n') p++;
                    // The stream data is copied using the /Length value alone. A wrong length
                    // therefore gives truncated or overlong data, or an exception from Array.Copy.
                    // iTextSharp instead checks for "endstream" and searches for it when /Length
                    // is wrong.
                    int len = Convert.ToInt32(Get(d.G("Length")));
                    var data = new byte[len];
                    Array.Copy(Buf, p, data, 0, len);
                    o = new PStream(d, data);
                }
            }
            return cache[num] = o;
        }

        // ---- lexer / object parser ----

        static bool IsWs(byte c) => c == 0 || c == 9 || c == 10 || c == 12 || c == 13 || c == 32;
        static bool IsDelim(byte c) => "()<>[]{}/%".IndexOf((char)c) >= 0;
        bool Match(int p, string s)
        {
            if (p < 0 || p + s.Length > Buf.Length) return false;
            for (int i = 0; i < s.Length; i++) if (Buf[p + i] != s[i]) return false;
            return true;
        }
        internal static string L1(byte[] b, int s, int e)
        {
            var c = new char[e - s];
            for (int i = s; i < e; i++) c[i - s] = (char)b[i];
            return new string(c);
        }
        static Exception Err(long at, string msg) => new InvalidDataException("PdfReader stand-in: " + msg + " (offset " + at + ")");

        void SkipWs(ref int p)
        {
            while (p < Buf.Length)
            {
                if (IsWs(Buf[p])) p++;
                else if (Buf[p] == '%') while (p < Buf.Length && Buf[p] != 10 && Buf[p] != 13) p++;
                else break;
            }
        }

        int Token(ref int p) { int s = p; while (p < Buf.Length && !IsWs(Buf[p]) && !IsDelim(Buf[p])) p++; return s; }

        /// <summary>Parses one object; bare keywords (obj, stream, trailer, n, f ...) come back as System.String.</summary>
        internal object ParseObj(ref int p)
        {
            SkipWs(ref p);
            if (p >= Buf.Length) throw Err(p, "unexpected end of file");
            byte c = Buf[p];
            if (c == '/')
            {
                p++;
                int s = Token(ref p);
                var sb = new StringBuilder();
                for (int i = s; i < p; i++)
                    if (Buf[i] == '#' && i + 2 < p) { sb.Append((char)Convert.ToByte(L1(Buf, i + 1, i + 3), 16)); i += 2; }
                    else sb.Append((char)Buf[i]);
                return new Name(sb.ToString());
            }
            if (c == '(') return Literal(ref p);
            if (c == '[')
            {
                p++;
                var a = new List<object>();
                while (true) { SkipWs(ref p); if (p < Buf.Length && Buf[p] == ']') { p++; return a; } a.Add(ParseObj(ref p)); }
            }
            if (c == '<' && p + 1 < Buf.Length && Buf[p + 1] == '<')
            {
                p += 2;
                var d = new Dict();
                while (true)
                {
                    SkipWs(ref p);
                    if (Match(p, ">>")) { p += 2; return d; }
                    var k = ParseObj(ref p) as Name ?? throw Err(p, "dictionary key is not a name");
                    d[k.V] = ParseObj(ref p);
                }
            }
            if (c == '<')
            {
                var hex = new StringBuilder();
                for (p++; Buf[p] != '>'; p++) if (!IsWs(Buf[p])) hex.Append((char)Buf[p]);
                p++;
                if (hex.Length % 2 == 1) hex.Append('0');
                var b = new byte[hex.Length / 2];
                for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(hex.ToString(i * 2, 2), 16);
                return new PStr(b);
            }
            int st = Token(ref p);
            string tok = L1(Buf, st, p);
            if (tok.Length == 0) throw Err(p, "unexpected '" + (char)c + "'");
            if ("+-.0123456789".IndexOf(tok[0]) >= 0)
            {
                if (tok.IndexOf('.') < 0 && long.TryParse(tok, NumberStyles.AllowLeadingSign, Inv, out long n))
                {
                    int q = p;                       // look ahead for "gen R"
                    SkipWs(ref q);
                    int gs = q;
                    while (q < Buf.Length && Buf[q] >= '0' && Buf[q] <= '9') q++;
                    if (q > gs && q < Buf.Length && (IsWs(Buf[q]) || IsDelim(Buf[q])))
                    {
                        int ge = q;
                        SkipWs(ref q);
                        if (q < Buf.Length && Buf[q] == 'R' && (q + 1 >= Buf.Length || IsWs(Buf[q + 1]) || IsDelim(Buf[q + 1])))
                        {
                            p = q + 1;
                            return new Ref((int)n, int.Parse(L1(Buf, gs, ge), Inv));
                        }
                    }
                    return n;
                }
                return double.Parse(tok, NumberStyles.Float, Inv);
            }
            if (tok == "true") return true;
            if (tok == "false") return false;
            if (tok == "null") return null;
            return tok;
        }

        PStr Literal(ref int p)
        {
            var o = new List<byte>();
            int depth = 1;
            for (p++; ;)
            {
                byte c = Buf[p++];
                if (c == '\\')
                {
                    byte e = Buf[p++];
                    int k = "nrtbf".IndexOf((char)e);
                    if (k >= 0) o.Add((byte)"\n\r\t\b\f"[k]);
                    else if (e == '\r') { if (Buf[p] == '\n') p++; }
                    else if (e == '\n') { }
                    else if (e >= '0' && e <= '7')
                    {
                        int v = e - '0';
                        for (int i = 0; i < 2 && Buf[p] >= '0' && Buf[p] <= '7'; i++) v = v * 8 + Buf[p++] - '0';
                        o.Add((byte)v);
                    }
                    else o.Add(e);
                }
                else
                {
                    if (c == '(') depth++;
                    else if (c == ')' && --depth == 0) return new PStr(o.ToArray());
                    o.Add(c);
                }
            }
        }
    }
}
