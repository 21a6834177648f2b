using System;
using System.Collections;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// Base of the RTF writers: Parse reads a file through RtfReader and hands each token to the
	/// overridable callbacks; a writer builds its output there and returns it from GetParsedData.
	/// </summary>
	public class RtfWriterBase : IWriter {
		#region Major codes, for switching on RtfReader.rtfMajor
		public const int rtfDestination	= (int) Codes.rtfDestination;
		public const int rtfSpecialChar	= (int) Codes.rtfSpecialChar;
		public const int rtfParAttr		= (int) Codes.rtfParAttr;
		#endregion

		protected Hashtable _unknown = new Hashtable();

		public RtfWriterBase() {}

		/// <summary>
		/// Control words the reader did not know, each with its last text.
		/// </summary>
		public Hashtable Unknown {
			get { return _unknown; }
		}

		#region Parse
		public bool Parse(string file) {
			return Parse(file, null);
		}

		/// <summary>
		/// Read the file, reporting progress to msg if given. False if the file cannot be read or
		/// a callback at the start or end refuses.
		/// </summary>
		public bool Parse(string file, PctStatusMessager msg) {
			try {
				if(!Reset(file)) return false;
				if(!BeginFile()) return false;
				while(RtfReader.GetToken() != (int) Codes.rtfEOF) {
					switch(RtfReader.rtfClass) {
						case (int) Codes.rtfText: TextClass(); break;
						case (int) Codes.rtfControl: ControlClass(); break;
					}
					if(msg != null) msg.StatusUpdate(RtfReader.PctRead);
				}
				return EndFile();
			} catch(Exception e) {
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Start reading the file; false if there is no such file.
		/// </summary>
		public virtual bool Reset(string file) {
			_unknown.Clear();
			return RtfReader.Init(file, _unknown);
		}
		#endregion

		#region Callbacks
		public virtual bool BeginFile() {
			return true;
		}

		public virtual bool EndFile() {
			return true;
		}

		public virtual bool TextClass() {
			return true;
		}

		public virtual bool ControlClass() {
			switch(RtfReader.rtfMajor) {
				case (int) Codes.rtfCharAttr: return CharAttr();
				default: return true;
			}
		}

		public virtual bool CharAttr() {
			return true;
		}

		public virtual object GetParsedData() {
			return null;
		}
		#endregion
	} // end of RtfWriterBase class
} // end of Galdero.Util.Rtf namespace
