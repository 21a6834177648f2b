/*
 * Holds no members beyond a protected constructor, so outside code cannot instantiate it directly.
 */
using Galdero.Util;
using Galdero.Util.Report;

namespace Galdero.FilmTool
{
  public class EnumeratorFactory
  {
    protected EnumeratorFactory() { }
  }
}
