/*
 * Calls the save, registration-key and UserInfo routines directly, without starting the program.
 * Each test instance writes into its own TempDir, which Dispose deletes.
 */
using System;
using System.IO;
using System.Xml;
using Galdero.Compress.Crypto;
using Galdero.Util;
using Xunit;

namespace FilmTool.Tests
{
	public class GalderoTests : IDisposable
	{
		readonly TempDir _dir = new TempDir();

		public void Dispose() { _dir.Dispose(); }

		static XmlDocument Doc(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}

		[Fact]
		public void SaveCompressedIsRefusedWithoutLicenceButPlainSaveWrites()
		{
			string gz = _dir.File("show.bfs");
			// A compressed save with a null cookie throws exactly the message passed as the last
			// argument. A cookie built from a made-up registration string fails as well, and
			// neither attempt leaves show.bfs behind.
			Exception ex = Assert.ThrowsAny<Exception>(() => IO.Save(true, Doc("<doc/>"), new FileInfo(gz), gz, null, "Please register"));
			Assert.Equal("Please register", ex.Message);
			string madeUp = new Validator().OrigToCookie("Name-1234-01/01/2020-208313-1-Someone-0-01/01/2030-01/01/2030-0");
			Assert.ThrowsAny<Exception>(() => IO.Save(true, Doc("<doc/>"), new FileInfo(gz), gz, madeUp, "Please register"));
			Assert.False(File.Exists(gz));

			string plain = _dir.File("plain.xml");
			// A plain save ignores the message and writes the XML, where XmlDocument writes the
			// empty element as "<y />".
			IO.Save(false, Doc("<doc><y/></doc>"), new FileInfo(plain), plain, null, "unused");
			Assert.Contains("<y />", File.ReadAllText(plain));
		}

		[Fact]
		public void MadeUpRegistrationKeysAreRejected()
		{
			// A wrong key makes OrigToCookie throw. GrabUserInfo returns null both for a cookie
			// built from garbage and for an empty string.
			Assert.ThrowsAny<Exception>(() => IO.OrigToCookie("Name-1234-01/01/2020-208313-1-Someone-0-01/01/2030-01/01/2030-0", "bad key"));
			Assert.Null(IO.GrabUserInfo(new Validator().OrigToCookie("garbage")));
			Assert.Null(IO.GrabUserInfo(""));
		}

		[Fact]
		public void UserInfoKeepsValidatesAndRejectsFields()
		{
			UserInfo info = new UserInfo();
			Assert.False(info.Valid());
			// A hyphen is the field separator of the string form parsed below, and SetField stores
			// "12-34" as "12_34". A RunningNo of "12345" is not kept and reads back as an empty
			// string.
			info.SetField(UserFieldIdx.PurchaseID, "12-34");
			Assert.Equal("12_34", info.GetField(UserFieldIdx.PurchaseID));
			info.SetField(UserFieldIdx.RunningNo, "12345");
			Assert.Equal("", info.GetField(UserFieldIdx.RunningNo));

			DateTime when = new DateTime(2031, 2, 27);
			info.SetDateField(UserFieldIdx.RegExpiry, when);
			DateTime back;
			Assert.True(info.GetDateField(UserFieldIdx.RegExpiry, out back));
			Assert.Equal(when, back);
			info.SetField(UserFieldIdx.InstallExpiry, "31FEB2031");
			// GetDateField returns false for a field holding "31FEB2031".
			Assert.False(info.GetDateField(UserFieldIdx.InstallExpiry, out back));

			// Ten hyphen-separated fields make a valid UserInfo whose last field is Reserved and
			// which ToString writes back unchanged; three fields are not valid.
			UserInfo parsed = new UserInfo("a-1-b-c-2-d-3-e-f-g");
			Assert.True(parsed.Valid());
			Assert.Equal("g", parsed.GetField(UserFieldIdx.Reserved));
			Assert.Equal("a-1-b-c-2-d-3-e-f-g", parsed.ToString());
			Assert.False(new UserInfo("a-1-b").Valid());
		}
	}
}
