/*
 * Gives each user field an integer; fields sharing a value make number-to-name conversion
 * ambiguous.
 */
namespace Galdero.Compress.Crypto {
    public enum UserFieldMaxLen {
        PurchaseID = 10,
        RunningNo = 4,
        PurchaseDate = 10,
        ProductID = 10,
        Quantity = 4,
        RegName = 100,
        ResellerID = 4,
        InstallExpiry = 10,
        RegExpiry = 10,
        Reserved = 100,
    }
}
