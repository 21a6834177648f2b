/*
 * Event arguments that carry a DocStore reference, which the constructor sets and the property can
 * later replace.
 */
using System;

namespace Galdero.Util.Doc
{
	public class DocEventArgs : EventArgs
	{
		public DocStore DocStore
		{
			get{return _docstore;}
			set{_docstore = value;}
		}
		protected DocStore _docstore = null;
		public DocEventArgs(DocStore docstore){this.DocStore = docstore;}
	}
}
