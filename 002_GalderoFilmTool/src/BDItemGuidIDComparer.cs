using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// A comparer to sort GUIDs of a collection of items based on their user ids.
	/// </summary>
	public class BDItemGuidIDComparer : ItemGuidSceneComparer
	{
		/// <summary>
		/// The user tag is the primary sort key and the name the secondary one, in that argument
		/// order.
		/// </summary>
		public BDItemGuidIDComparer(IDataStore items) 
            : base(items, "ft_bdi_10", "ft_bdi_10_usertag", "ft_bdi_10_name")
		{
		}
	}
}
