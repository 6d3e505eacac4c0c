/*
 * Looks up strings in embedded resources, with one lazily built ResourceManager per ResourceFile
 * member, cached in a static array sized from that enum's member count.
 */
using System;
using System.Resources;
using System.Reflection;
using Autodesk.Gis.Resource.Util;

namespace Autodesk.Gis.Resource
{
	public enum ResourceFile
	{
		GeometryStrings,
        MapCoordSysStrings,
	}

	public class OurResources
	{
		private static int numResourceFiles;
		private static ResourceManager[] managers;

		static OurResources ()
		{
			numResourceFiles = Util.Enum.GetValues (typeof (ResourceFile)).Length;
			managers = new ResourceManager[numResourceFiles];
		}

		public static string GetString (ResourceFile resFile, string name)
		{
			return GetString (resFile, name, true);
		}

		public static string GetString (ResourceFile resFile, string name, bool check)
		{
			// The enum value is used as the cache index, so the members must stay 0-based and
			// consecutive.
			int fileIndex = (int) resFile;
			ResourceManager mgr = managers[fileIndex];
			if (mgr == null)
			{
				// The base name is the assembly name plus the member name, for example "<assembly
				// name>.MapCoordSysStrings".
				string resName = Assembly.GetExecutingAssembly ().GetName ().Name + "." +
					resFile.ToString ();
				Assembly assembly = Assembly.GetExecutingAssembly ();
				if (assembly == null)
					throw new Exception ("Resource assembly not found.");

				mgr = new System.Resources.ResourceManager (resName, Assembly.GetExecutingAssembly ());
				managers[fileIndex] = mgr;
			}

			return mgr.GetString (name);
		}
	}
}
