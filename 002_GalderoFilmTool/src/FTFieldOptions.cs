/*
 * Subclasses FieldOptions, passing the root and report straight to the base constructor.
 */
using Galdero.Util;
using Galdero.Util.Report;

namespace Galdero.FilmTool
{
  public class FTFieldOptions : FieldOptions
  {
    public FTFieldOptions(AppRoot root, ReportBase report) : base(root, report) {}
  }
}
