/*
 * Sets tooltips on controls from resource keys and can reapply them all when the language changes.
 * SetTip records each control and its key in a Hash keyed by the control's hash code, then looks
 * up the text through AppRoot.ResStr. ResetLang walks the stored entries and resolves every key
 * again. The ToolTip and the Hash are both created on first use.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
	public class ToolTipEx
	{
		protected struct ToolTipEntry
		{
			public Control Control;
			public string ResKey;

			public ToolTipEntry(Control c, string reskey)
			{
				Control = c;
				ResKey = reskey;
			}
		}

		AppRoot _root = null;
		protected int _tooltip_delay = 0;
		protected ToolTip _tooltip = null;
		protected Hash _hash = null;

		protected ToolTip ToolTip
		{
			get
			{
				if(_tooltip == null)
				{
					_tooltip = new ToolTip();
					// _tooltip_delay is 0, so tips appear and reappear with no delay.
					_tooltip.InitialDelay = _tooltip_delay; // default is 500 ms
					_tooltip.ReshowDelay = _tooltip_delay; // default is 100 ms
					// ShowAlways shows tips even when the owning form is not active.
					_tooltip.ShowAlways = true;
				}

				return(_tooltip);
			}
		}

		protected Hash Hash
		{
			get
			{
				if(_hash == null)
					_hash = new Hash();

				return(_hash);
			}
		}

		public ToolTipEx(AppRoot root)
		{
			_root = root;
		}

		public void SetTip(Control c, string reskey)
		{
			try
			{
				if(c == null)
					return;

				if(reskey == null || reskey.Length < 1)
					return;

				long hashidx = c.GetHashCode();

				ToolTipEntry te = new ToolTipEntry(c, reskey);

				// The entry is stored before the text lookup, so a key with no text yet is still
				// retried by ResetLang.
				Hash.SafeSetObj(hashidx, te);

				string s = _root.ResStr(reskey);

				if(s == null || s.Length < 1)
					return;

				ToolTip.SetToolTip(c, s);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public void ResetLang()
		{
			try
			{
				System.Collections.IDictionaryEnumerator ide = Hash.GetDictEnumerator();

				if(ide == null)
					return;

				while(ide.MoveNext())
				{
					ToolTipEntry te = (ToolTipEntry) ide.Value;

					string s = _root.ResStr(te.ResKey);

					// Entries with a null control or empty text are skipped, and the loop goes on
					// with the rest.
					if(te.Control == null)
						continue;

					if(s == null || s.Length < 1)
						continue;

					ToolTip.SetToolTip(te.Control, s);
				}
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
	}
}
