namespace Galdero.Util
{
    /// <summary>
    /// Common regex's used to deco a data value before 
    /// inserting it in the datastore.<br/>
    /// </summary>
    public class str_regexp {
        // Whitespace
        public const string whitespace = (@"\s+");
        // Only valid alpha chars
        public const string all_but_vanilla_alpha = (@"[^A-Za-z]+");
        // Only valid alphanumeric chars
        public const string all_but_vanilla_alpha_or_digit = (@"\W+");
        // Only valid digit or decimal
        public const string all_but_digit_or_decimal = (@"[^0-9\.]+");
        // Don't ever make one
        protected str_regexp () {
            }
        }
} // end namespace Util
