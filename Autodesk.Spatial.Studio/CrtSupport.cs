// Module start-up support types that the C++/CLI compiler generated for this module.
namespace CrtSupport
{
	internal unsafe struct LanguageSupport { }

	internal struct Progress
	{
		internal enum State
		{
			NotStarted = 0,
		}
	}

	/// <summary>Names this module, so its handle can be looked up through typeof.</summary>
	internal static class ThisModule { }
}
