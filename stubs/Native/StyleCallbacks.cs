// Stands in for the host's native callbacks handed to the style editor: the receiver of an edited layer definition (ISetLDFXMLObject)
// and the colour picker (IColorSelection); each starts with the Gis object header.
public unsafe struct ISetLDFXMLObject { public GisIDisposable m_base; }
public unsafe struct IColorSelection { public GisIDisposable m_base; }
