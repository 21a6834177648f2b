using System;
using System.Collections;
using System.Text;

namespace Galdero.Util
{
	public class TextRecordParser
	{
		/// <summary>
		/// HandleLF marks a '\n' after a record end, so CRLF line ends do not produce empty
		/// records.
		/// </summary>
		protected enum DelimState {
			AdvanceRecord,
			AdvanceField,
			Unescaped,
			Escaped,
			HandleLF
			}

		// TextRecordParser()
		protected TextRecordParser()
			{
			}

		// ParseCSV()
		public static ArrayList ParseCSV(string buf, PctStatusMessager pct_messager)
			{
			try
				{
				// For CSV, records end at '\r' and fields may be enclosed in '"'.
				return TextRecordParser.ParseTextRecords(buf, ',', '\r', '\"', pct_messager);
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// ParseTabbed
		public static ArrayList ParseTabbed(string buf, PctStatusMessager pct_messager)
			{
			try
				{
				// '\0' as the escape character effectively disables quoting for tab-separated
				// text.
				return TextRecordParser.ParseTextRecords(buf, '\t', '\r', '\0', pct_messager);
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}

		// ParseTextRecords
		public static ArrayList ParseTextRecords(string buf,
													char field_marker,
													char record_marker,
													char escape_marker,
													PctStatusMessager pct_messager)
			{
			try
				{
				if (buf == null || buf.Length < 1)
					{ return null; }

				ArrayList retval = new ArrayList();

				ArrayList cur_record = new ArrayList();
				StringBuilder sb_field = new StringBuilder();

				DelimState state = DelimState.AdvanceRecord;

				for (int index = 0; index < buf.Length; index++)
					{
					// Progress runs from 0 up to just under 1. The messager throttles it, so
					// calling it for every character is cheap.
					double pct = (double) index / (double) buf.Length;
					if (pct_messager != null)
						{
						pct_messager.StatusUpdate(pct);
						}


					char cur = buf[index];

					state = TextRecordParser.FigureNextState(state, cur,
											field_marker, record_marker, escape_marker);

					switch (state)
						{
						case DelimState.HandleLF:
							{
							// meant to be ignored by advance record
							} break;

						// A lone '\r' followed by another '\r' commits an empty record containing
						// one empty field.
						case DelimState.AdvanceRecord:
							{
							// commit the current field
							cur_record.Add(sb_field.ToString().Trim());

							// commit the current record by storing it in the retval
							retval.Add(cur_record);

							// start a new cur record
							cur_record = new ArrayList();

							// Reset the sb by deleting the remainder of what's there
							if (sb_field.Length > 0)
								{ sb_field.Remove(0, sb_field.Length); }

							} break;

						case DelimState.AdvanceField:
							{
							// commit the current field
							cur_record.Add(sb_field.ToString().Trim());

							// Reset the sb by deleting the remainder of what's there
							if (sb_field.Length > 0)
								{ sb_field.Remove(0, sb_field.Length); }
							} break;

						case DelimState.Escaped:
							{
							// If cur is the escape marker, do nothing,
							// otherwise append the current char to the sb_field.
							if (cur != escape_marker)
								{ sb_field.Append(cur); }
							else
								{
								// Note that a field like "0000 4175 0017" will
								// strip out the quotes and store 0000 4175 0017 in the field.
								} 
							} break;

						case DelimState.Unescaped:
							{
							// The escape marker itself is dropped.
							if (cur != escape_marker)
								{ sb_field.Append(cur); }
							} break;

						// The states above cover every state FigureNextState can return, so this
						// branch is not expected to be reached.
						default:
							{
							return null;
							}
						}
					}

				// The last record is committed even without a trailing record end. A buffer ending
				// in CRLF leaves nothing pending and adds no extra record.
				if (cur_record.Count > 0 || sb_field.Length > 0)
					{
					cur_record.Add(sb_field.ToString().Trim());
					retval.Add(cur_record);
					}

				return retval;
				}
			catch (Exception e)
				{ Diag.LogException(e); return null; }
			}


		// FigureNextState()
		protected static DelimState FigureNextState(DelimState state, char c,
													char field_marker, char record_marker,
													char escape_marker)
			{
			// Prime *any* CR/LF stuff to be nulled on the *next* state.
			if (state == DelimState.HandleLF)
				{
				// HandleLF lasts for one character only, and the next character is judged as if a
				// record had just ended.
				state = DelimState.AdvanceRecord;
				}

			switch (state)
				{
				case DelimState.AdvanceRecord:
					{
					if (c == record_marker)
						{ state = DelimState.AdvanceRecord; }

					else if (c == escape_marker)
						{ state = DelimState.Escaped; }			// escape it up

					else if (c == field_marker)
						{ state = DelimState.AdvanceField; }	// next field

					else if (record_marker == '\r' && c == '\n')
						{ state = DelimState.HandleLF; }		// Windows CR/LF case

					else
						{ state = DelimState.Unescaped; }
					} break;

				case DelimState.AdvanceField:
					{
					if (c == record_marker)
						{ state = DelimState.AdvanceRecord; }

					else if (c == escape_marker)
						{ state = DelimState.Escaped; }			// esc it up

					else if (c == field_marker)
						{ state = DelimState.AdvanceField; }	// skip it

					else
						{ state = DelimState.Unescaped; }
					} break;

				case DelimState.Escaped:
					{
					if (c == record_marker)
						{ state = DelimState.Escaped; }

					else if (c == escape_marker)
						{ state = DelimState.Unescaped; }

					else if (c == field_marker)
						{ state = DelimState.Escaped; }
					else
						{ state = DelimState.Escaped; }
					} break;

				case DelimState.Unescaped:
					{
					if (c == record_marker)
						{ state = DelimState.AdvanceRecord; }

					else if (c == escape_marker)
						{ state = DelimState.Unescaped; }

					else if (c == field_marker)
						{ state = DelimState.AdvanceField; }
					else
						{ state = DelimState.Unescaped; }
					} break;
				}
			return state;
			}




		} // end of TextRecordParser
}
