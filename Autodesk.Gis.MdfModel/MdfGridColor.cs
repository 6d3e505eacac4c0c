/*
 * Abstract base for grid colour wrappers that holds a native GridColor pointer and makes each
 * subclass implement Clone.
 */
namespace Autodesk.Gis.MdfModel
{
	public abstract class MdfGridColor : MdfObject
	{
		public override abstract object Clone();

		public unsafe MdfGridColor(global::MdfModel.GridColor* pGridColor) : base((void*) pGridColor)
		{
		}

		internal unsafe global::MdfModel.GridColor* GetInternalGridColor()
		{
			return (global::MdfModel.GridColor*) base.GetInternalObject();
		}
	}
}
