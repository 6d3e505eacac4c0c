/*
 * Wraps a native grid colour given as one explicit colour value, exposing it as a managed string
 * and copying it on Clone.
 */
namespace Autodesk.Gis.MdfModel
{
	public partial class MdfGridColorExplicit : MdfGridColor
	{
		public unsafe MdfGridColorExplicit(global::MdfModel.GridColorExplicit* pColorExplicit) : 
			base((global::MdfModel.GridColor*) pColorExplicit)
		{
		}

		public unsafe override object Clone()
		{
			MdfGridColorExplicit explicit1 = new MdfGridColorExplicit();
			global::MdfModel.GridColorExplicit* internalGridColorExplicit = explicit1.GetInternalGridColorExplicit();
			global::MdfModel.GridColorExplicit* pGridColorExplicitPtr1 = this.GetInternalGridColorExplicit();
			// The explicit colour is the only value copied; it is read from this object's native
			// data and written into the clone's.
			NativeMethods.SetExplicitColor(internalGridColorExplicit, NativeMethods.GetExplicitColor(pGridColorExplicitPtr1));
			return explicit1;
		}

		public unsafe string ExplicitColor
		{
			get
			{
				// The value is re-read on every access, so the string reflects the native value at
				// the time of the call.
				return new string(NativeMethods.ToChars(NativeMethods.GetExplicitColor(this.GetInternalGridColorExplicit())));
			}
		}

		internal unsafe global::MdfModel.GridColorExplicit* GetInternalGridColorExplicit()
		{
			return (global::MdfModel.GridColorExplicit*) base.GetInternalObject();
		}
	}
}
