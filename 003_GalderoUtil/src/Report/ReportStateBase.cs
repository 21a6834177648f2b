/*
 * Per-parser scratch state: a lazily created hash used as a report or row cache, which Reset
 * empties.
 */
namespace Galdero.Util.Report
{
	public class ReportStateBase
	{
		protected FieldParserBase _fieldparser;
		
		public ReportStateBase(FieldParserBase fp)
		{
			_fieldparser = fp;
		}

		public FieldParserBase FieldParserBase
		{get{return _fieldparser;}}
		
		protected Hash _cache = null;
	
		public Hash Cache
		{get{
				if (_cache==null)
					_cache = new Hash();
				return _cache;
			}}

		public void Reset()
		{
			Cache.Clear();
		}
	}
}
