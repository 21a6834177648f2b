using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// State for an undo object
	/// </summary>
	public class UndoObj
	{
		//
		//	state; you cannot change undoable state, and you cannot unmark NukeFlag (you could only ignore what it means)
		//

		private bool					_undoable;
		public  bool					Grouped; 

		public  bool					Undoable		{ get { return _undoable; } }
		private bool					_grouped		{ get { return _grouped; } }
		private bool					_mustnuke;
		public  bool					MustNuke		{ get { return _mustnuke; } }

		private CmdEventArgs			_origcmd;
		public  CmdEventArgs			OrigCmd			{ get { return _origcmd; } }
		private CmdEventArgs			_reversecmd;
		public  CmdEventArgs			ReverseCmd		{ get { return _reversecmd; } }

		//
		//	ctor
		//

		public UndoObj(CmdEventArgs origcmd, CmdEventArgs reversecmd)
		{
			// When either command is missing, the object is not undoable and must be nuked, and
			// both commands stay null.
			if ( origcmd == null || reversecmd == null ) {
				_mustnuke		= true;
				_undoable		= false;
				return;
			}
			this._origcmd		= origcmd;
			this._reversecmd	= reversecmd;
			_undoable			= true;
			// FigureMustNuke always returns false, so any undoable object has MustNuke false.
			_mustnuke			= FigureMustNuke();
		}

		//
		//	internal
		//

		private bool FigureUndoable()
		{
			return false;
		}

		private bool FigureMustNuke()
		{
			return false;
		}

	}
}
