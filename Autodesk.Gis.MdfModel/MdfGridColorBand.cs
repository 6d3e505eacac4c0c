/*
 * Wraps a native grid colour that names a single band, exposing that band name as a string and
 * copying it into a new wrapper on Clone.
 */
namespace Autodesk.Gis.MdfModel
{
	public partial class MdfGridColorBand : MdfGridColor
	{
		public unsafe MdfGridColorBand(global::MdfModel.GridColorBand* pColorBand) : base((global::MdfModel.GridColor*) pColorBand)
		{
		}

		public unsafe override object Clone()
		{
			MdfGridColorBand band1 = new MdfGridColorBand();
			global::MdfModel.GridColorBand* internalGridColorBand = band1.GetInternalGridColorBand();
			global::MdfModel.GridColorBand* pGridColorBandPtr1 = this.GetInternalGridColorBand();
			// The band value is the only field copied; it is read from this object and written to
			// the clone's native object.
			NativeMethods.SetBand(internalGridColorBand, NativeMethods.GetBand(pGridColorBandPtr1));
			return band1;
		}

		public unsafe string Band
		{
			get
			{
				return new string(NativeMethods.ToChars(NativeMethods.GetBand(this.GetInternalGridColorBand())));
			}
		}

		internal unsafe global::MdfModel.GridColorBand* GetInternalGridColorBand()
		{
			return (global::MdfModel.GridColorBand*) base.GetInternalObject();
		}
	}
}
