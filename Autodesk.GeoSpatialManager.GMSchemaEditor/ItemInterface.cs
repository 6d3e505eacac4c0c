using System;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Represents an item. This class is necessary to implement a composite pattern where an item
	/// a composition of many items (e.g a schema file is composed by many
	/// schemas which are composed by many classes which are composed by lots of properties.
	/// This abstract class has behaviour such as accepting a visitor (this is a visitor pattern).
	/// Another important method of this interface is Retrieve, given an identifier, the method
	/// browses all the composition returning the peece with a specific identifier.
	/// </summary>
	public interface Item
	{
		bool IsModified
		{
			get;
			set;
		}
		bool IsNew
		{
			get;
			set;
		}
		/// <summary>
		/// Returns whether the visitor handled this item; the visitors shown return false for item
		/// kinds they do not act on.
		/// </summary>
		bool Accept(IVisitor visitor, OperatorMode mode, params Object[] args);
		Item Parent
		{
			get;
			set;
		}
		Item GetParent();
		Item[] Children
		{
			get;
		}
		string Identifier
		{
			get;
		}
		/// <summary>
		/// With cloneChildren false only this item is copied, which is how EditVisitor snapshots a
		/// class for undo.
		/// </summary>
		Item Clone(bool cloneChildren);
		Item Retrieve(string desiredId);
		bool Detach();
		bool Attach(Item target);
		void CopyFrom(Item anotherItem);
	}
}
