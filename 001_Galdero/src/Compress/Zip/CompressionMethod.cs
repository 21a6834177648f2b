/*
 * Names two compression methods; Stored, valued 0, is what an unset value holds.
 */
namespace Galdero.Compress.Zip {
    public enum CompressionMethod {
        Deflated = 8,
        Stored = 0
    }
}
