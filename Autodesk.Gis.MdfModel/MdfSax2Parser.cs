/*
 * Wraps a native SAX2 parser, created in the constructor and held as a raw pointer for the life of
 * the object. A caller feeds XML text through ParseString, which re-encodes the managed string as
 * UTF-8 in native memory before passing it on, and then reads Succeeded and whichever definition
 * property applies. The Map, VectorLayer, DrawingLayer and GridLayer properties wrap the native
 * result in a managed object the first time they return one, and later reads reuse that cached
 * wrapper. Initialize and Flush forward straight to the native parser.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.MdfModel
{
  public class MdfSax2Parser
  {
    #region Member variables
    private bool m_bDispose;
    private bool m_bSucceeded;

    /// <summary>
    /// Set once in the constructor and passed to every native call, either through
    /// GetInternalParser or directly.
    /// </summary>
    unsafe private MdfParser.SAX2Parser* m_pvUnmngdParser;

    MdfMapDefinition m_pMap = null;
    MdfVectorLayerDefinition m_pVectorLayer = null;
    MdfDrawingLayerDefinition m_pDrawingLayer = null;
    MdfGridLayerDefinition m_pGridLayer = null;

    #endregion

    #region Constructors

    unsafe public MdfSax2Parser()
    {
      m_pvUnmngdParser = MdfModel.NativeMethods.SAX2Parser_new();
    }

    #endregion

    #region Properties

    unsafe public MdfMapDefinition Map
    {
      get
      {
        // The wrapper is built on the first read; once set, it is returned even if more text is
        // parsed afterwards.
        if( m_pMap == null )
        {
          m_pMap = new MdfMapDefinition( MdfModel.NativeMethods.SAX2Parser_get_Map( GetInternalParser() ));
        }
        return m_pMap;
      }
    }

    unsafe public MdfVectorLayerDefinition VectorLayer
    {
      get
      {
        // The native getter is called once to test for a layer and again to wrap it; while no
        // vector layer is present, the property returns null and asks again on every read.
        if( m_pVectorLayer == null &&
            (MdfModel.NativeMethods.SAX2Parser_get_VectorLayerDefinition( GetInternalParser() ) != null ) )
        {
          m_pVectorLayer = new MdfVectorLayerDefinition( MdfModel.NativeMethods.SAX2Parser_get_VectorLayerDefinition( GetInternalParser() ));
        }
        return m_pVectorLayer;
      }
    }
    
    unsafe public MdfDrawingLayerDefinition DrawingLayer
    {
      get
      {
        if( m_pDrawingLayer == null &&
            (MdfModel.NativeMethods.SAX2Parser_get_DrawingLayerDefinition( GetInternalParser() ) != null ) )
        {
          m_pDrawingLayer = new MdfDrawingLayerDefinition( MdfModel.NativeMethods.SAX2Parser_get_DrawingLayerDefinition( GetInternalParser() ));
        }
        return m_pDrawingLayer;
      }
    }

    unsafe public MdfGridLayerDefinition GridLayer
    {
      get
      {
        if( m_pGridLayer == null &&
            (MdfModel.NativeMethods.SAX2Parser_get_GridLayerDefinition( GetInternalParser() ) != null ) )
        {
          m_pGridLayer = new MdfGridLayerDefinition( MdfModel.NativeMethods.SAX2Parser_get_GridLayerDefinition( GetInternalParser() ) );
        }
        return m_pGridLayer;
      }
    }

    /// <summary>
    /// The native parser is asked on every access and the latest value is kept.
    /// </summary>
    unsafe public bool Succeeded { get { m_bSucceeded = MdfModel.NativeMethods.SAX2Parser_getSucceeded( GetInternalParser() ); return m_bSucceeded; } }

    #endregion

    #region Public methods

    unsafe public void Flush()
    {
      MdfModel.NativeMethods.SAX2Parser_flush( GetInternalParser() );
    }

    unsafe public void Initialize()
    {
      MdfModel.NativeMethods.SAX2Parser_initialize( GetInternalParser() );
    }

    unsafe public void ParseString( string str )
    {
      sbyte* tempBuffer = null;
      int numBytes;

      // Copies the string into COM task memory as null-terminated UTF-16, which the wide-char
      // conversion below reads.
      IntPtr temp = Marshal.StringToCoTaskMemUni(str);
      char* tmp = (char*) temp.ToPointer();

      // we are going to encode it to UTF-8 bytes

      // first, figure out how big the target buffer should be
      numBytes = MdfModel.NativeMethods.WideCharToMultiByte( NativeMethods.CP_UTF8, 0,
        tmp, -1, null, 0, 0, 0 );

      // Because the first conversion is given length -1, its count includes the terminating null,
      // and one extra byte is allocated on top; "ab" gives numBytes 3 and a 4-byte buffer.
      tempBuffer = (sbyte*) MdfModel.NativeMethods.AcDbMalloc( (uint) numBytes+1);

      // The second call writes the UTF-8 bytes, terminator included, into that buffer.
      MdfModel.NativeMethods.WideCharToMultiByte( NativeMethods.CP_UTF8, 0,
        tmp, -1, tempBuffer, numBytes+1, 0, 0 );

      // The length handed to the native parser is numBytes, which counts the terminating null.
      MdfModel.NativeMethods.SAX2Parser_parseString( m_pvUnmngdParser, tempBuffer, numBytes );

      // The buffer came from AcDbMalloc, so it goes back through acutDelMem and not through any
      // managed free.
      MdfModel.NativeMethods.acutDelMem( tempBuffer );

      IntPtr tw = new IntPtr(tmp);
      // Releases the UTF-16 copy with FreeCoTaskMem, which pairs with StringToCoTaskMemUni.
      Marshal.FreeCoTaskMem( tw );
    }
    #endregion

    unsafe public MdfParser.SAX2Parser* GetInternalParser()
    {
      return m_pvUnmngdParser;
    }
  }
}
