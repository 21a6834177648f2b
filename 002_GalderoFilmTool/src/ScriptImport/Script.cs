/*
 * Drives a script import in which a writer parses the file into intermediate XML and then creates
 * document items from it. ImportColorCodedRtf and ImportFdrRtf only choose the writer and pass it
 * to Import. Import checks its inputs, wraps the work in the ft_pre_bulkupdate and
 * ft_post_bulkupdate view events, reports progress through a PctStatusMessager and can log the
 * XML.
 */
using System;

using Galdero.Util;


namespace Galdero.FilmTool.ScriptImport
{
		public class Script
		{

			public static Hash ImportColorCodedRtf(AppRoot root,
																									string file)
				{

					HighlightToXml hxw = new HighlightToXml(root);

					return Import(root, file, hxw);
				}




			public static Hash ImportFdrRtf(AppRoot root,
																			string file)
				{
					FdrToXml fxw = new FdrToXml(root);

					return Import(root, file, fxw);
				}





			/// <summary>
			/// True only when the ftset_log_import_data setting equals True, ignoring case; a
			/// missing or different value gives false.
			/// </summary>
			protected static bool WillLogXml(AppRoot root)
				{
					string val = root.Settings.Get("ftset_log_import_data");
					if(val == null || val.Length < 1)
						{
							return false;
						}

					if(string.Compare(val, bool.TrueString, true) == 0)
						{
							return true;
						}
					else
						{
							return false;
						}
				}




			/// <summary>
			/// Returns null on success and a FileHelper.Err status on failure. An exception is
			/// logged and its message added to that status.
			/// </summary>
			public static Hash Import(AppRoot root, string file,
																	ScriptXmlWriter sxw)
				{

					Hash retval = null;

					try
						{


							if(root == null || sxw == null ||
									!root.DocMgr.HasUserDoc ||
									file == null || file.Length < 1)
								{
									retval = FileHelper.Err("ts_filestatus_import_err");
									return retval;
								}



							bool logxml = WillLogXml(root);


							// dont' want to update this every 10 microseconds
							root.Winapp.ViewMgr.Events.FireEvent(
												root.Winapp.ViewMgr.ViewPaneInfo,
												"ft_pre_bulkupdate");

							PctStatusMessager msg =



							 new PctStatusMessager(root,
																				"fts_script_import_status_formatspec",
																				"fts_script_import_status");


							// Parse must succeed and leave non-empty data before CreateItems runs;
							// each of these failures returns the same import error.
							bool parsed = sxw.Parse(file, msg);


							if(!parsed)
								{
									retval = FileHelper.Err("ts_filestatus_import_err");
									return retval;
								}


							string intermediate_xml = sxw.GetParsedData()
																													as string;

							if(intermediate_xml == null ||
									intermediate_xml.Length < 1)
								{
									retval = FileHelper.Err("ts_filestatus_import_err");
									return retval;
								}


							// The intermediate XML goes to the diagnostic log, when the setting
							// asks for it, before any items are created.
							if(logxml)
								{
									Diag.LogLine(intermediate_xml);
								}

							sxw.CreateItems();

							// The null retval signals success. The finally block then fires
							// ft_post_bulkupdate, as it does after the error returns too.
							return retval;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							retval = FileHelper.Err("ts_filestatus_import_err", E.Message);
							return retval;
						}
					finally
						{
							// now the bulk is done
							root.Winapp.ViewMgr.Events.FireEvent(
												root.Winapp.ViewMgr.ViewPaneInfo,
												"ft_post_bulkupdate");


						}
				}


		} // Script




}
