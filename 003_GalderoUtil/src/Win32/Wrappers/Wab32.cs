// Component ".Util\Win32\Wrappers\Wab32.cs"

namespace Galdero.Util.Win32.Wrappers
{
    /// <summary>
    /// Declares no members, so it carries no state or behavior.
    /// </summary>
    public class Wab32
    {
    }
}
