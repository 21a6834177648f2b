/*
 * Registers the reports installed on disk as report items in a data store. CreateFromInstalled
 * scans the root's reports folder for XML option files. For each file, the layout file is the same
 * path with an .rpx extension and the first Info in the file supplies the report definition.
 * CreateDeepHash turns that Info into column values for the t_report_10 table, copying extra
 * attributes only where they match an existing column, and CreateItem adds the result to the
 * store. A failure for one file is logged inside CreateItem or ReportInfoFromFile, and the loop
 * continues.
 */
using System;
using System.IO;

using Galdero.Util.Layout;

namespace Galdero.Util.Report
{
	/// <summary>
	/// Used through its static methods only; the protected constructor stops instances being
	/// created outside derived classes.
	/// </summary>
	public class InstalledReports
	{
		protected InstalledReports()
		{}

        /// <summary>
        /// Looks up the t_report_10 column names itself; the overload taking cols lets a caller
        /// adding many reports fetch them once.
        /// </summary>
        public static void CreateItem(IDataStore items,AppRoot root,Info reportinfo,string layout_file)
		{
			try
			{
                if (items == null)
                    return;

                StringBag cols = items.GetColsAsStringBag("t_report_10");

                CreateItem(items,cols,root,reportinfo,layout_file);
			}
			catch (Exception ex)
			{Diag.LogException(ex);}
		}

        public static void CreateItem(IDataStore items,StringBag cols,AppRoot root,Info reportinfo,string layout_file)
		{
			try
			{
                if (items == null)
                    return;

                if (cols == null)
                    return;

                if (root == null)
                    return;

                if (reportinfo == null)
                    return;

                // A null hash means the Info had no ResText title or building failed, so no item
                // is added.
                DeepHash deep = CreateDeepHash(cols, root, reportinfo, layout_file);
                if (deep == null)
                    return;

                items.NewItemFromDeepHash(deep);
			}
			catch (Exception ex)
			{Diag.LogException(ex);}
		}

        public static DeepHash CreateDeepHash(StringBag cols, AppRoot root, Info reportinfo, string layout_file)
        {
            try
            {
                if (cols == null)
                    return null;

                if (root == null)
                    return null;

                if (reportinfo == null)
                    return null;

                DeepHash deep = new DeepHash();
                // Sets the new item's type through the common table before any report columns are
                // set.
                deep.Set("t_common_10", "t_common_10_item_type", "t_report_10");

                string reptitle = reportinfo.ResText;
                if (reptitle == null || reptitle.Length < 1)
                    return null;

                deep.Set("t_report_10", "t_report_10_name", reptitle);

                // The description key is derived from the title, so title "sales" gives
                // "sales_description". It is stored only when that resource resolves to text, and
                // the key rather than the text is what gets saved.
                string dsckey = reptitle + "_description";
                string dscresult = root.ResStr(dsckey);
                if (dscresult != null && dscresult.Length > 0)
                    deep.Set("t_report_10", "t_report_10_description", dsckey);

                // The whole Info is stored in string form so the item carries the full option set.
                string opts_asstr = reportinfo.ToString();
                deep.Set("t_report_10", "t_report_10_option_data", opts_asstr);

                deep.Set("t_report_10", "t_report_10_layout_data_file", layout_file);

                // Runs last, so an attribute whose key matches a column already set above, such as
                // t_report_10_name, overwrites that value.
                UnloadAttrs(cols, reportinfo, deep);

                return deep;
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Skips empty keys or values, and keys that are not columns in cols, so option attributes
        /// never add columns the table lacks.
        /// </summary>
        protected static void UnloadAttr(StringBag cols, string key, string val, DeepHash deep)
        {
            try
            {
                if (key == null || key.Length < 1)
                    return;

                if (val == null || val.Length < 1)
                    return;

                if (deep == null)
                    return;

                if (!cols.Contains(key))
                    return;

                deep.Set("t_report_10", key, val);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }

        protected static void UnloadAttrs(StringBag cols, Info reportinfo, DeepHash deep)
        {
            try
            {
                if (reportinfo == null)
                    return;

                if (deep == null)
                    return;

                StringAttr[] attrs = reportinfo.Attrs;
                if (attrs == null || attrs.Length < 1)
                    return;

                foreach (StringAttr attr in attrs)
                    UnloadAttr(cols, attr.Key, attr.Val, deep);
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
            }
        }

        /// <summary>
        /// Only the first Info in the file is used. A file with none, or one that fails to load,
        /// gives null, and CreateItem then skips it.
        /// </summary>
        public static Info ReportInfoFromFile(string option_file)
        {
            try
            {
                InfoSet infoset = InfoSetToXml.FromXMLFile(option_file);
                if (infoset == null)
                    return null;

                Info[] infos_all = infoset.Items;
                if (infos_all == null || infos_all.Length < 1)
                    return null;

                return infos_all[0];
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Maps reports\summary.xml to reports\summary.rpx; whether that file exists is not checked
        /// here.
        /// </summary>
        protected static string FigureLayoutFileName(string option_file)
        {
            try
            {
                if (option_file == null || option_file.Length < 1)
                    return null;

                return Path.ChangeExtension(option_file, ".rpx");
            }
            catch (Exception ex)
            {
                Diag.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// The outer finally logs the exit line on every path, including the early returns and
        /// after a logged exception.
        /// </summary>
        public static void CreateFromInstalled(IDataStore items, AppRoot root)
        {
            try
            {
                try
                {
                    Diag.LogLine("Entered InstalledReports.CreateFromInstalled()");

                    if (root == null)
                        return;

                    // Fetched once before the loop and shared by every file's CreateItem call.
                    StringBag cols = items.GetColsAsStringBag("t_report_10");

                    string reppath = root.ReportsPath;
                    if (!Directory.Exists(reppath))
                        return;

                    string[] all_files = Directory.GetFiles(reppath, "*.xml");
                    if (all_files == null || all_files.Length < 1)
                        return;

                    for (int ii = 0; ii < all_files.Length; ii++)
                    {
                        string option_file = all_files[ii];

                        string layout_file = FigureLayoutFileName(option_file);
                        Info reportinfo = ReportInfoFromFile(option_file);

                        CreateItem(items, cols, root, reportinfo, layout_file);
                    }
                }
                catch (Exception ex)
                {
                    Diag.LogException(ex);
                }
            }
            finally
            {
                Diag.LogLine("Exiting InstalledReports.CreateFromInstalled()");
            }
        }
	}
}
