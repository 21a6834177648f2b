// ft => Film Tool

namespace Galdero.FilmTool
{
	/// <summary>
	/// Int-backed codes; Empty is 0, so a default-initialized DODCode reads as Empty.
	/// </summary>
	public enum DODCode : int
	{
		Empty = 0,
		Start = 1,
		Work = 2,
		Hold= 3,
		WD = 4,
		PW = 5,
		PWF = 6,
		WF = 7,
		SWD = 8,
		SWF = 9,
		Holiday = 10,
		Travel = 11,
		CoTravel = 12
	};
}
