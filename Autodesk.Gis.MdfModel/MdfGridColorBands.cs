/*
 * Wraps a native grid colour made of separate red, green and blue channel bands. The constructor
 * builds one MdfChannelBand wrapper per channel from the native band pointers and hooks each
 * wrapper's ModelChanged event to OnModelChanged, so a change raised by any channel reaches this
 * object. RedBand, GreenBand and BlueBand hand out those cached wrappers, while Clone works on the
 * native objects.
 */
namespace Autodesk.Gis.MdfModel
{
	public partial class MdfGridColorBands : MdfGridColor
	{
		private MdfChannelBand m_pRedBand;
		private MdfChannelBand m_pGreenBand;
		private MdfChannelBand m_pBlueBand;

		public unsafe MdfGridColorBands(global::MdfModel.GridColorBands* pColorBands) : base((global::MdfModel.GridColor*) pColorBands)
		{
			// GetInternalGridColorBands can be used here because the base constructor has already
			// stored the native pointer.
			this.m_pRedBand = new MdfChannelBand(NativeMethods.GetRedBand(this.GetInternalGridColorBands()));
			this.m_pRedBand.ModelChanged += new MapDefinitionChangedEventHandler(this.OnModelChanged);
			this.m_pGreenBand = new MdfChannelBand(NativeMethods.GetGreenBand(this.GetInternalGridColorBands()));
			this.m_pGreenBand.ModelChanged += new MapDefinitionChangedEventHandler(this.OnModelChanged);
			this.m_pBlueBand = new MdfChannelBand(NativeMethods.GetBlueBand(this.GetInternalGridColorBands()));
			this.m_pBlueBand.ModelChanged += new MapDefinitionChangedEventHandler(this.OnModelChanged);
		}

		public unsafe override object Clone()
		{
			global::MdfModel.GridColorBands* pColorBands1;
			MdfGridColorBands bands1 = new MdfGridColorBands();
			global::MdfModel.GridColorBands* internalGridColorBands = bands1.GetInternalGridColorBands();
			pColorBands1 = this.GetInternalGridColorBands();
			// Each channel's native band is read from this object and set on the clone's native
			// object, in red, green, blue order.
			NativeMethods.SetRedBand(internalGridColorBands, NativeMethods.GetRedBand(pColorBands1));
			NativeMethods.SetGreenBand(internalGridColorBands, NativeMethods.GetGreenBand(pColorBands1));
			NativeMethods.SetBlueBand(internalGridColorBands, NativeMethods.GetBlueBand(pColorBands1));
			return bands1;
		}

		public MdfChannelBand RedBand
		{
			get
			{
				return this.m_pRedBand;
			}
		}

		public MdfChannelBand GreenBand
		{
			get
			{
				return this.m_pGreenBand;
			}
		}

		public MdfChannelBand BlueBand
		{
			get
			{
				return this.m_pBlueBand;
			}
		}

		internal unsafe global::MdfModel.GridColorBands* GetInternalGridColorBands()
		{
			return (global::MdfModel.GridColorBands*) base.GetInternalObject();
		}
	}
}
