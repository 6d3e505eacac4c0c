using System;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
	public partial class ConfigWriter
	{
		/// <summary>
		/// Gives back the writer and the stream it writes to; both are null afterwards.
		/// </summary>
		protected unsafe void CloseStream()
		{
			GisXmlWriter* writer = m_Writer;
			if (writer != null)
				GisObjectHelper.Release((GisIDisposable*)writer);
			m_Writer = null;

			GisIoStream* stream = m_pstream;
			if (stream != null)
				GisObjectHelper.Release((GisIDisposable*)stream);
			m_pstream = null;
		}
	}
}
