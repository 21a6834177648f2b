using System;
using System.IO;

namespace Galdero.Util.Rtf {

	internal class TestRtf {

		#region Test Driver
		/// <summary>
		/// Test driver/parser
		/// </summary>
		public static void RunTest(string testname, string[] args, IWriter writer) {
			// A missing name or writer returns silently; only a missing file list is logged.
			if(testname == null || testname.Length < 1) return;
			if(writer == null) return;
			
			if(args == null || args.Length < 1) {
				Diag.LogLine("Error:  No file(s) specified");
				return;
			}

			RtfToTextSimple parser = new RtfToTextSimple();

			Diag.LogLine(Dashes);
			Diag.LogLine("Starting test " + testname);
			Diag.LogLine(Dashes);
			Diag.LogLine("\r\n\r\n");

			// ProcessFile catches its own exceptions, so one failing file does not stop the
			// remaining ones.
			foreach(string arg in args) {
				ProcessFile(writer, arg);
			}

			Diag.LogLine(Dashes);
			Diag.LogLine("End of test");
			Diag.LogLine(Dashes);
		}
		#endregion


		#region Test handler
		/// <summary>
		/// Not very configurable yet.
		/// Text (dashes) to use in separating test output.
		/// </summary>
		public static string Dashes {
			// The separator is built lazily once: 40 '-' characters.
			get {
				if(_dashes == null) {
					_dashes = new string('-', 40);
				}
				return _dashes;
			}
		}	
		protected static string	_dashes		= null;
		#endregion


		#region Process a file

		/// <summary>
		/// Parse and print the results of a specific file.
		/// </summary>
		/// <param name="writer">Parsed data will be written to this writer</param>
		/// <param name="file">File to parse</param>
		public static void ProcessFile(IWriter writer, string file) {
			// Any exception from parsing is logged here and not rethrown to the caller.
			try {
				Diag.LogLine(Dashes);
				Diag.LogLine("Processing " + file);
				Diag.LogLine(Dashes);
				writer.Parse(file);
				// Output that is not a string is treated the same as no output.
				string txt = writer.GetParsedData() as string;
				if(txt == null || txt.Length < 1) {
					Diag.LogLine("Error - no data generated from parser");
				} else {
					// Unknown keys are only reported when the parser produced text.
					string unknown = RtfUtil.UnknownReport(writer);
					if(unknown != null && unknown.Length > 0) {
						Diag.LogLine("Unknown keys:");
						Diag.LogLine(unknown);
					}
					Diag.LogLine(txt);
					Diag.LogLine("\r\n");
				}
			} catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		#endregion 

	} // end of TestRtf class

} // end of Galdero.Util.Rtf namespace
