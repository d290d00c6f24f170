namespace Drarotro.Hesiod.UI
{
	/// <summary>
	/// A snap-in form view, handed in by the library's caller
	/// </summary>
	public interface IHesiodFormView
	{
		/// <summary>
		/// The knowledge base topic that explains this view
		/// </summary>
		int HelpTopicId { get; }
	}
}
