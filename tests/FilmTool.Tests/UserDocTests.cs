using System;
using System.Collections;
using Galdero.FilmTool;
using Galdero.Util;
using Xunit;

namespace FilmTool.Tests
{
	public class UserDocTests
	{
		// The app root as FTAppRoot.Init builds it (config doc, settings, culture), then the user document as App_ui.OnLoad and FirstUserDoc make it.
		[Fact]
		public void NewDocumentHoldsDefaultCategoriesScheduleAndShowInfo()
		{
			FTAppRoot app = new FTAppRoot(typeof(FTAppRoot).Assembly);
			app.Init(new string[0]);
			app.DocMgr.InitUserDoc();
			app.DocMgr.UserDoc.NewDocument();
			IDataStore items = app.DocMgr.UserDoc.Items;
			Assert.False(app.DocMgr.UserDoc.Dirty);
			Assert.True(items.HasMeta("t_10_meta_originator", "t_common_10"));

			// One read-only default category per key of the settings list, stored as the key itself.
			string[] cats = BDCat.DefaultBDCategories(app);
			Assert.True(cats.Length > 20);
			Assert.Equal(cats.Length, items.TableCount("ft_bdcat_10"));
			foreach (string cat in cats)
			{
				string guid = items.FindItemGuid_ByUniqueAttrKeyVal("ft_bdcat_10", "ft_bdcat_10_category", cat);
				Assert.True(items.GetBoolAttr(guid, "ft_bdcat_10", "ft_bdcat_10_is_default_category"), cat);
				Assert.True(items.GetBoolAttr(guid, "t_common_10", "t_common_10_isreadonly"), cat);
			}
			Assert.Contains("ft_skedopts_droppickup_bool", BDCat.BdcatItemFromKey(items, "ft_cat_cast").GetStringAttr("t_common_10", "t_common_10_opts"));

			// One schedule a month out, listing a banner, a breakdown sheet and a day break, numbered 1 to 3.
			ArrayList skeds = items.FindItems_ByTable("ft_schedule_10");
			Assert.Single(skeds);
			Item sked = items.GetItem((string)skeds[0]);
			Assert.Equal(app.ResStr("fts_schedule_defname"), sked.GetStringAttr("ft_schedule_10", "ft_schedule_10_name"));
			DateTime start;
			Assert.True(sked.GetDateTimeAttr("ft_schedule_10", "ft_schedule_10_start_date", out start));
			Assert.Equal(DateTime.Today.AddMonths(1), start.Date);
			ArrayList entries = items.GetList(sked.GUID, "ft_schedule_10", "ft_schedule_10_list_schedule_10_schedule_entries");
			Assert.Equal(3, entries.Count);
			string[] attached = { "ft_banner_10", "ft_bdsheet_10", "ft_daybreak_10" };
			for (int n = 0; n < 3; n++)
			{
				Item entry = items.GetItem((string)entries[n]);
				Assert.Equal(n + 1, SkedEntryUtil.GetEntryIdx(entry));
				Assert.Equal(attached[n], SkedEntryUtil.GetAttachedItem(entry).ItemType);
			}

			// The show-info keys with their default texts.
			for (int n = 0; n < str_ft_showinfo_ui.ft_default_showinfo_keys.Length; n++)
				Assert.True(items.HasMeta(str_ft_showinfo_ui.ft_default_showinfo_keys[n], "ft_showinfo_10"), str_ft_showinfo_ui.ft_default_showinfo_keys[n]);
			Assert.Equal(app.ResStr("fts_showinfo_default_title"), items.GetMetaString("ft_10_show_title", "ft_showinfo_10"));
		}
	}
}
