namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// ProductID defines strings for license activation.
	/// </summary>
	public class ProductID
	{
		/// <summary>
		/// These are string constants, not numbers. Keep them verbatim, including their differing
		/// lengths.
		/// </summary>
		public const string SFS10Standard = "208313";
		public const string SFS10SixMonth = "211854";
		public const string SFS10ThreeMonth = "211898";
		public const string SFS10OneMonth = "211899";
		public const string SFS10ShowbizBudgetingBundle = "300008043";

		// CTOR idiom
		protected ProductID() {}
	}
}
