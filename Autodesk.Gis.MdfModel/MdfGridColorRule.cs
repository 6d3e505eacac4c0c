/*
 * Wraps a native grid colour rule, pairing the Rule base fields with a managed MdfGridColor
 * wrapper built from the rule's native colour at construction. Clone copies the base fields
 * natively and copies the colour through the wrapper's own Clone.
 */
namespace Autodesk.Gis.MdfModel
{
	public partial class MdfGridColorRule : MdfRule
	{
		private MdfGridColor m_pGridColor;

		public unsafe MdfGridColorRule(global::MdfModel.GridColorRule* pGridColorRule) : base((global::MdfModel.Rule*) pGridColorRule)
		{
			// The wrapper returned by CreateMdfGridColor is cached here and returned unchanged by
			// GridColor.
			this.m_pGridColor = this.CreateMdfGridColor(NativeMethods.GetGridColor(this.GetInternalGridColorRule()));
		}

		/// <summary>
		/// Label, filter and colour are copied into a new native rule.
		/// </summary>
		public unsafe override object Clone()
		{
			MdfGridColorRule rule1 = new MdfGridColorRule();
			global::MdfModel.GridColorRule* internalGridColorRule = rule1.GetInternalGridColorRule();
			global::MdfModel.GridColorRule* pGridColorRulePtr1 = this.GetInternalGridColorRule();
			NativeMethods.SetLegendLabel((global::MdfModel.Rule*) internalGridColorRule, NativeMethods.GetLegendLabel((global::MdfModel.Rule*) pGridColorRulePtr1));
			NativeMethods.SetFilter((global::MdfModel.Rule*) internalGridColorRule, NativeMethods.GetFilter((global::MdfModel.Rule*) pGridColorRulePtr1));
			// With no colour, the clone keeps a null wrapper and SetGridColor receives a null
			// pointer; otherwise the cloned wrapper's native colour is attached to the new rule.
			rule1.m_pGridColor = (MdfGridColor) this.GridColor?.Clone();
			NativeMethods.SetGridColor(internalGridColorRule, rule1.m_pGridColor == null ? null : rule1.m_pGridColor.GetInternalGridColor());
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
