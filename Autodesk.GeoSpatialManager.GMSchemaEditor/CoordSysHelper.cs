/*
 * Wraps the CSAPILib coordinate-system library for the schema editor. Each public call opens its
 * own dictionary session through GetSession, converts or queries a coordinate system, and closes
 * the dictionaries again whether it succeeds or fails. Names are read in the CSFORMAT_MSI code
 * format, and WKT is produced in the OGC flavor. Failures become false or null rather than
 * exceptions. CheckForSupportedWktBasedCoordsys combines the WKT test with the two conversions to
 * decide whether an input string is usable.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System;
    using System.Windows.Forms;

    using CSAPILib;

    internal class CoordSysHelper
    {
        /// <summary>
        /// Leading keywords that IsPossiblyWkt looks for. Matching is case-sensitive, so "PROJCS["
        /// passes and "projcs[" does not.
        /// </summary>
        private static readonly string[] _ogcCS =
		{
			"COMPD_CS",
			"FITTED_CS",
			"GEOCCS",
			"GEOGCS",
			"LOCAL_CS",
			"PROJCS",
			"VERT_CS"
		};

        private static readonly string[] _wktFlavors =
		{
			"WKTFLAVOR_ORACLE",
			"WKTFLAVOR_ESRI",
			"WKTFLAVOR_OGC",
			"WKTFLAVOR_GEOTIFF"
		};

        /// <summary>
        /// Returns a new session with its dictionaries open, and every caller must call
        /// CloseDictionaries on it. It throws when opening reports anything other than cs_NOERR, so
        /// the caller's catch sees a null session and has nothing to close.
        /// </summary>
        private static CsSession GetSession()
        {
            CSAPILib.CsSession session = new CSAPILib.CsSessionClass();
            CSAPILib.CsErr error = default(CSAPILib.CsErr);
            session.OpenDictionaries(CSAPILib.CsOpenStatus.cs_OPNSTAT_NORMAL, ref error);
            if (error != CSAPILib.CsErr.cs_NOERR)
            {
                throw new System.Exception("Can't open CSAPI");
            }

            return session;
        }

        public static bool GetCoordsysLimits(string name, out double minx, out double miny, out double maxx, out double maxy)
        {
            // Assigned up front because out parameters must be set on every path, including the
            // catch that returns false, and because they are passed by ref below.
            minx = miny = maxx = maxy = 0.0;
            CsCoordsys coordsys = null;
            CsCoordsysDef csdef = null;

            CSAPILib.CsSession session = null;
            try
            {
                session = GetSession();
                CSAPILib.ICsCoordsysConvert2 csConvert = new CSAPILib.CsCoordsysConvert2Class();
                csConvert.SetSession(session);
                csConvert.CsCodeNameToCs("CSFORMAT_MSI", name, ref coordsys);
                coordsys.GetCoordsysDef(ref csdef);
                csdef.GetXYBounds(ref minx, ref miny, ref maxx, ref maxy);
                // Closed here on success, while the catch closes it on failure, so the
                // dictionaries are released either way.
                session.CloseDictionaries();
                return true;
            }
            catch (System.Exception)
            {
                if (session != null)
                {
                    session.CloseDictionaries();
                }

                return false;
            }
        }

        public static string ConvertCSToWkt(string name)
        {
            CSAPILib.CsSession session = null;
            try
            {
                session = GetSession();
                CSAPILib.ICsCoordsysConvert2 csConvert = new CSAPILib.CsCoordsysConvert2Class();
                csConvert.SetSession(session);
                string retVal = null;
                // Any exception from the conversion lands in the catch and yields null, which
                // CheckForSupportedWktBasedCoordsys and the CoordSys property treat as an
                // unsupported name.
                csConvert.CsCodeNameToWkt("CSFORMAT_MSI", name, "WKTFLAVOR_OGC", ref retVal);
                session.CloseDictionaries();
                return retVal;
            }
            catch (System.Exception)
            {
                if (session != null)
                {
                    session.CloseDictionaries();
                }

                return null;
            }
        }

        public static bool IsPossiblyWkt(string wkt)
        {
            // Surrounding whitespace is ignored, so "  GEOGCS[...]" counts as WKT. Only the start
            // of the string is checked, not its full syntax.
            wkt = wkt.Trim();
            foreach (string ogc in _ogcCS)
            {
                if (wkt.StartsWith(ogc))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the WKT given is in a format supported by us, and if so, whether it is supported by the CS server
        /// </summary>
        public static bool CheckForSupportedWktBasedCoordsys(string cs, bool showDialog)
        {
            // A code name goes through ConvertCSToWkt, and a null result marks it unsupported.
            // Text starting with a WKT keyword takes the else branch and counts only if it maps
            // back to a code name.
            string wkt = cs.Trim();
            if (!IsPossiblyWkt(cs))
            {
                wkt = ConvertCSToWkt(cs);
            }
            else
            {
                // we have a WKT coordinate system, see if it is supported by our Coordinate System server
                string csname = null;
                if (wkt != null)
                {
                    CSAPILib.CsSession session = null;
                    try
                    {
                        session = GetSession();
                        CSAPILib.ICsCoordsysConvert2 csConvert = new CSAPILib.CsCoordsysConvert2Class();
                        csConvert.SetSession(session);
                        // The round trip to a code name is the support test; the name itself is
                        // discarded.
                        csConvert.WktToCsCodeName("", wkt, "CSFORMAT_MSI", ref csname);
                    }
                    catch (System.Exception)
                    {
                        csname = null;
                    }

                    if (csname == null)
                    {
                        wkt = null;
                    }

                    // Placed after the try so the session is released whether or not the
                    // conversion threw.
                    if (session != null)
                    {
                        session.CloseDictionaries();
                    }
                }
            }

            // if the WKT is still null, it did not parse
            if (wkt == null)
            {
                // The message is optional so callers can test silently; the return value is the
                // same either way.
                if (showDialog)
                {
                    MessageBox.Show(LocalizedStrings.GetString("CoordinateSystem.Unsupported"));
                }
            }

            return (wkt != null);
        }

        public static bool IsPossiblySRID(string cs)
        {
            try
            {
                // Default Int64 parsing allows surrounding whitespace and a sign, so "4326" and "
                // -1 " give true. "EPSG:4326", null, or a value outside the long range give false
                // through the catch.
                Int64.Parse(cs);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static string ConvertSRIDToWkt(string cs)
        {
            return null;
        }
    }
}
