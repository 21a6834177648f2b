using System;
using System.Windows.Forms;
using Galdero.FilmTool;
using Xunit;

// The program's windows and its AppRoot are single instances: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FilmTool.Tests
{
	/// <summary>Starts the program as FTAppRoot.RunApp does, up to the message pump, and shuts it down again.</summary>
	public static class AppStart
	{
		public static FTAppRoot Start(params string[] args)
		{
			FTAppRoot app = new FTAppRoot(typeof(FTAppRoot).Assembly);
			app.Init(args);
			app.Winapp.Show();
			Application.DoEvents();
			return app;
		}

		// Answers the modal dialogs the program opens while the returned timer runs: answer gets the
		// topmost one and gives the result that closes it (None leaves it open for now).
		public static Timer Answer(Func<Form, DialogResult> answer)
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal && f.Visible && f.DialogResult == DialogResult.None)
						top = f;
				if (top != null)
					top.DialogResult = answer(top);
			};
			t.Start();
			return t;
		}

		// Disposes the main window without going through its closing prompt.
		public static void Stop(FTAppRoot app)
		{
			app.Winapp.Dispose();
			Application.DoEvents();
		}
	}
}
