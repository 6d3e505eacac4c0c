using System;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Summary description for ErrorException.
	/// </summary>
	public class ErrorException : System.Exception
	{
		/// <summary>
		/// Signals a failure. It carries only the message text, with no inner exception.
		/// </summary>
		public ErrorException(string message) : base(message)
		{
		}
	}
}
