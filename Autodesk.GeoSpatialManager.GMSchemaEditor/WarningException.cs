/*
 * Exception carrying only a message, built directly on System.Exception.
 */
using System;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	public class WarningException : System.Exception
	{
		public WarningException(string message) : base(message)
		{
		}
	}
}
