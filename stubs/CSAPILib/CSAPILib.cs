// Stands in for the coordinate-system dictionary library (CSAPILib): sessions, code name <-> WKT and definitions, over a small dictionary of real systems.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CSAPILib
{
    public enum CsErr
    {
        cs_NOERR = 0,
        cs_DICTIONARY_NOT_OPEN = 1,
        cs_NOT_FOUND = 2,
    }

    public enum CsOpenStatus
    {
        cs_OPNSTAT_NORMAL = 0,
        cs_OPNSTAT_READONLY = 1,
    }

    /// <summary>A session on the coordinate-system dictionaries.</summary>
    public interface CsSession
    {
        void OpenDictionaries(CsOpenStatus status, ref CsErr error);
        void CloseDictionaries();
        bool IsOpen { get; }
    }

    public class CsSessionClass : CsSession
    {
        public bool IsOpen { get; private set; }

        /// <summary>
        /// Always sets error to cs_NOERR and ignores status in this stub, while the library opens
        /// the dictionary files and can report a failure through error.
        /// </summary>
        public void OpenDictionaries(CsOpenStatus status, ref CsErr error)
        {
            IsOpen = true;
            error = CsErr.cs_NOERR;
        }

        public void CloseDictionaries()
        {
            IsOpen = false;
        }
    }

    /// <summary>The definition of a system: its units and its useful XY range.</summary>
    public class CsCoordsysDef
    {
        internal CsDictionary.Entry Entry;

        public void GetXYBounds(ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            minX = Entry.MinX; minY = Entry.MinY; maxX = Entry.MaxX; maxY = Entry.MaxY;
        }
    }

    /// <summary>A coordinate system of the dictionary.</summary>
    public class CsCoordsys
    {
        internal CsDictionary.Entry Entry;

        public void GetCoordsysDef(ref CsCoordsysDef def)
        {
            def = new CsCoordsysDef { Entry = Entry };
        }
    }

    public interface ICsCoordsysConvert2
    {
        void SetSession(CsSession session);
        void CsCodeNameToCs(string format, string codeName, ref CsCoordsys coordsys);
        void CsCodeNameToWkt(string format, string codeName, string wktFlavor, ref string wkt);
        void WktToCsCodeName(string wktFlavor, string wkt, string format, ref string codeName);
    }

    /// <summary>
    /// Converts between code names, systems and WKT. Every call needs an open session; an unknown
    /// code name or WKT throws.
    /// </summary>
    public class CsCoordsysConvert2Class : ICsCoordsysConvert2
    {
        private CsSession _session;

        public void SetSession(CsSession session)
        {
            _session = session;
        }

        private CsDictionary.Entry Lookup(string codeName)
        {
            if (_session == null || !_session.IsOpen)
                throw new InvalidOperationException("The coordinate system dictionaries are not open.");
            CsDictionary.Entry entry = CsDictionary.Find(codeName);
            if (entry == null)
                throw new ArgumentException("Unknown coordinate system: " + codeName);
            return entry;
        }

        public void CsCodeNameToCs(string format, string codeName, ref CsCoordsys coordsys)
        {
            coordsys = new CsCoordsys { Entry = Lookup(codeName) };
        }

        /// <summary>
        /// Here format and wktFlavor are ignored, so every system comes out in one WKT form; in the
        /// library these arguments choose the code-name format and the WKT flavor.
        /// </summary>
        public void CsCodeNameToWkt(string format, string codeName, string wktFlavor, ref string wkt)
        {
            wkt = CsDictionary.ToWkt(Lookup(codeName));
        }

        public void WktToCsCodeName(string wktFlavor, string wkt, string format, ref string codeName)
        {
            if (_session == null || !_session.IsOpen)
                throw new InvalidOperationException("The coordinate system dictionaries are not open.");
            CsDictionary.Entry entry = CsDictionary.FromWkt(wkt);
            if (entry == null)
                throw new ArgumentException("The WKT names no known coordinate system.");
            codeName = entry.Code;
        }
    }

    /// <summary>The dictionary: a geographic WGS84 system and a few projected ones.</summary>
    public static class CsDictionary
    {
        public class Entry
        {
            public string Code, Name, Projection;
            public double CentralMeridian, FalseEasting, FalseNorthing, ScaleFactor;
            public double MinX, MinY, MaxX, MaxY;
        }

        const string Geog = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        /// <summary>
        /// Only these five systems are known to this stub, while the library's dictionaries hold
        /// thousands, so any other code name or WKT fails to resolve here.
        /// </summary>
        static readonly List<Entry> s_entries = new List<Entry>
        {
            new Entry { Code = "LL84", Name = "WGS 84", MinX = -180, MinY = -90, MaxX = 180, MaxY = 90 },
            new Entry { Code = "UTM84-32N", Name = "WGS 84 / UTM zone 32N", Projection = "Transverse_Mercator", CentralMeridian = 9, FalseEasting = 500000, ScaleFactor = 0.9996, MinX = 166021, MinY = 0, MaxX = 833979, MaxY = 9329005 },
            new Entry { Code = "UTM84-33N", Name = "WGS 84 / UTM zone 33N", Projection = "Transverse_Mercator", CentralMeridian = 15, FalseEasting = 500000, ScaleFactor = 0.9996, MinX = 166021, MinY = 0, MaxX = 833979, MaxY = 9329005 },
            new Entry { Code = "UTM84-10N", Name = "WGS 84 / UTM zone 10N", Projection = "Transverse_Mercator", CentralMeridian = -123, FalseEasting = 500000, ScaleFactor = 0.9996, MinX = 166021, MinY = 0, MaxX = 833979, MaxY = 9329005 },
            new Entry { Code = "WGS84.PseudoMercator", Name = "WGS 84 / Pseudo-Mercator", Projection = "Mercator_1SP", ScaleFactor = 1, MinX = -20037508.34, MinY = -20048966.1, MaxX = 20037508.34, MaxY = 20048966.1 },
        };

        public static IEnumerable<Entry> Entries { get { return s_entries; } }

        public static Entry Find(string codeName)
        {
            if (codeName == null) return null;
            return s_entries.Find(e => string.Equals(e.Code, codeName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public static string ToWkt(Entry e)
        {
            if (e.Projection == null)
                return Geog.Replace("GEOGCS[\"WGS 84\"", "GEOGCS[\"" + e.Name + "\"");
            Func<double, string> f = v => v.ToString("R", CultureInfo.InvariantCulture);
            return "PROJCS[\"" + e.Name + "\"," + Geog + ",PROJECTION[\"" + e.Projection + "\"]," +
                "PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\"," + f(e.CentralMeridian) + "]," +
                "PARAMETER[\"scale_factor\"," + f(e.ScaleFactor) + "],PARAMETER[\"false_easting\"," + f(e.FalseEasting) + "]," +
                "PARAMETER[\"false_northing\"," + f(e.FalseNorthing) + "],UNIT[\"metre\",1]]";
        }

        /// <summary>
        /// Parses the WKT's kind, name, projection and parameters and finds the system they
        /// describe; null when none matches.
        /// </summary>
        public static Entry FromWkt(string wkt)
        {
            if (wkt == null) return null;
            Match head = Regex.Match(wkt.Trim(), "^(PROJCS|GEOGCS)\\s*\\[\\s*\"([^\"]*)\"");
            if (!head.Success) return null;
            bool projected = head.Groups[1].Value == "PROJCS";
            string projection = Regex.Match(wkt, "PROJECTION\\s*\\[\\s*\"([^\"]*)\"").Groups[1].Value;
            Func<string, double> param = name =>
            {
                Match m = Regex.Match(wkt, "PARAMETER\\s*\\[\\s*\"" + name + "\"\\s*,\\s*([-+0-9.eE]+)", RegexOptions.IgnoreCase);
                return m.Success ? double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
            };
            // In this stub a projected system matches on projection name, central meridian and
            // false easting and northing alone, and a geographic one on its name alone; datum,
            // scale factor and units are not compared, unlike the library, which reads the whole
            // definition.
            foreach (Entry e in s_entries)
            {
                if (projected != (e.Projection != null)) continue;
                if (!projected)
                {
                    if (string.Equals(e.Name, head.Groups[2].Value, StringComparison.OrdinalIgnoreCase)) return e;
                    continue;
                }
                if (e.Projection == projection && e.CentralMeridian == param("central_meridian")
                    && e.FalseEasting == param("false_easting") && e.FalseNorthing == param("false_northing"))
                    return e;
            }
            return null;
        }
    }
}
