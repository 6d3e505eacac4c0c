using SCHEMATREEITEMTYPE = Autodesk.Gis.Map.DataModel.SchemaTreeItemType;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// This class represents a provider item, this is a very poor item for the moment having no properties,
	/// i.e this class is very composite with futures.
	/// </summary>
	public class Provider : AbstractItem, BaseItem
	{
		/// <summary>
		/// Providers have no schema tree item type of their own, so they report NotDefined.
		/// </summary>
		public override SCHEMATREEITEMTYPE TreeItemType
		{
			get
			{
				return SCHEMATREEITEMTYPE.NotDefined;
			}
		}

		public string Capabilities
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether users can change the name of the provider this object represents.
		/// A provider will always return false to this property.
		/// </summary>
		public override bool CanBeRenamed
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates whether users can reconnect to the data store node this object represents.
		/// A provider will always return false to this property.
		/// </summary>
		public override bool CanBeReconnected
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The description of provider, providers do not have description field.
		/// This property will always return a null value(empty string).
		/// </summary>
		public override string Description
		{
			get
			{
				return null;
			}
			// Assignments are ignored, so a provider's description always reads as null.
			set
			{
			}
		}

		/// <summary>
		/// Providers show no icon decoration before or after their name.
		/// </summary>
		public override string IdIconPost
		{
			get
			{
				return "";
			}
		}

		public override string IdIconPre
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// The name of the provider. For a provider this value should return the
		/// vendor of the provider. For example, Pervasive PSQL provider should return
		/// Pervasive.SQL  as its name. This property is read-write.
		/// </summary>
		public override string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	}
}
