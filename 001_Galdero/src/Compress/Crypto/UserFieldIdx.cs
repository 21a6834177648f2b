namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// Index of each dash-separated field of UserInfo, in the order of UserFieldMaxLen.
	/// </summary>
	public enum UserFieldIdx
	{
		PurchaseID = 0,
		RunningNo = 1,
		PurchaseDate = 2,
		ProductID = 3,
		Quantity = 4,
		RegName = 5,
		ResellerID = 6,
		InstallExpiry = 7,
		RegExpiry = 8,
		Reserved = 9,
	}
}
