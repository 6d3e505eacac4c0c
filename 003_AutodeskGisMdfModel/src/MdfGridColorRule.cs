namespace Autodesk.Gis.MdfModel
{
	public partial class MdfGridColorRule : MdfRule
	{
		/// <summary>
		/// Wrapper chosen by CreateMdfGridColor to match the native colour's concrete type.
		/// </summary>
		private MdfGridColor m_pGridColor;

		public unsafe MdfGridColorRule(global::MdfModel.GridColorRule* pGridColorRule) : base((global::MdfModel.Rule*) pGridColorRule)
		{
			// Built once at construction; later reads return this cached wrapper rather than
			// re-reading the native colour.
			this.m_pGridColor = this.CreateMdfGridColor(MdfNative.GetGridColor(this.GetInternalGridColorRule()));
		}

		/// <summary>
		/// Label and filter are copied through the base rule cast into a new native rule.
		/// </summary>
		public unsafe override object Clone()
		{
			MdfGridColorRule rule1 = new MdfGridColorRule();
			global::MdfModel.GridColorRule* internalGridColorRule = rule1.GetInternalGridColorRule();
			global::MdfModel.GridColorRule* pGridColorRulePtr1 = this.GetInternalGridColorRule();
			MdfNative.SetLegendLabel((global::MdfModel.Rule*) internalGridColorRule, MdfNative.GetLegendLabel((global::MdfModel.Rule*) pGridColorRulePtr1));
			MdfNative.SetFilter((global::MdfModel.Rule*) internalGridColorRule, MdfNative.GetFilter((global::MdfModel.Rule*) pGridColorRulePtr1));
			// The clone's managed colour wrapper is this rule's own instance, so both rules share
			// one grid colour object.
			rule1.m_pGridColor = this.GridColor;
			return rule1;
		}

		public MdfGridColor GridColor
		{
			get
			{
				return this.m_pGridColor;
			}
		}

		internal unsafe global::MdfModel.GridColorRule* GetInternalGridColorRule()
		{
			return (global::MdfModel.GridColorRule*) base.GetInternalObject();
		}
	}
}
