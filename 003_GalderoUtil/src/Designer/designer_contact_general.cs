/*
 * A panel for a contact's name, phone and e-mail whose display name box follows the first, middle
 * and last name boxes while the user types. The constructor wires the name boxes to NameChanged
 * and the display name box to DispNameChanged; the shared _echo flag decides whether a name edit
 * rewrites the display name. Owners call StopEcho before filling the boxes and InitEchoFlag after,
 * so loaded text never echoes. A hand-typed display name stops echoing until the next
 * InitEchoFlag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util.Designer
{
	//
	// designer_contact_general
	//
	// UserControl implementing General tab for designer contact tab panel.
	//
	public class designer_contact_general : UserControl
	{
		/// <summary>
		/// As on the Home tab, each text box's Tag carries its column name and each label's Tag an
		/// fts_ key.
		/// </summary>
		public System.Windows.Forms.GroupBox _GROUP_NAME;
		public System.Windows.Forms.TextBox _TB_FNAME;
		private System.Windows.Forms.Label _LABEL_FNAME;
		public System.Windows.Forms.TextBox _TB_MNAME;
		private System.Windows.Forms.Label _LABEL_MNAME;
		public System.Windows.Forms.TextBox _TB_LNAME;
		private System.Windows.Forms.Label _LABEL_LNAME;
		public System.Windows.Forms.TextBox _TB_DISPNAME;
		private System.Windows.Forms.Label _LABEL_DISPNAME;
		public System.Windows.Forms.TextBox _TB_JOB;
		private System.Windows.Forms.Label _LABEL_JOB;
		public System.Windows.Forms.GroupBox _GROUP_TEL;
		public System.Windows.Forms.TextBox _TB_MOBILE;
		private System.Windows.Forms.Label _LABEL_MOBILE;
		public System.Windows.Forms.TextBox _TB_HOMEPHONE;
		private System.Windows.Forms.Label _LABEL_HOMEPHONE;
		public System.Windows.Forms.TextBox _TB_BIZPHONE;
		private System.Windows.Forms.Label _LABEL_BIZPHONE;
		public System.Windows.Forms.TextBox _TB_BIZFAX;
		private System.Windows.Forms.Label _LABEL_BIZFAX;
		public System.Windows.Forms.GroupBox _GROUP_EMAIL;
		public System.Windows.Forms.TextBox _TB_EMAIL;
		private System.Windows.Forms.Label _LABEL_EMAIL;
		public System.Windows.Forms.TextBox _TB_EMAIL2;
		private System.Windows.Forms.Label _LABEL_EMAIL2;
		public System.Windows.Forms.TextBox _TB_EMAIL_SMS;
		private System.Windows.Forms.Label _LABEL_EMAIL_SMS;
		/// <summary>
		/// The Click event is not handled in this class; the public field lets the owner attach a
		/// handler.
		/// </summary>
		public System.Windows.Forms.Button _BTN_AVAIL;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised after a name typed into the first, middle or last name box has been echoed into
		/// the display name box.
		/// </summary>
		public event EventHandler NameEchoed;
		/// <summary>
		/// The flag starts false, so nothing echoes until InitEchoFlag runs. If all the name boxes
		/// are empty, EchoName returns the empty middle box, which matches an empty display name
		/// and turns echoing on.
		/// </summary>
		private bool _echo = false;

		public designer_contact_general()
		{
			InitializeComponent();
			_TB_FNAME.TextChanged += new EventHandler(NameChanged);
			_TB_MNAME.TextChanged += new EventHandler(NameChanged);
			_TB_LNAME.TextChanged += new EventHandler(NameChanged);
			_TB_DISPNAME.TextChanged += new EventHandler(DispNameChanged);
		}

		/// <summary>
		/// Call after loading a contact: the display name follows the name boxes only while it is
		/// the name they make.
		/// </summary>
		public void InitEchoFlag()
		{
			// With first name Ann and last name Lee, a display name of "Lee, Ann" sets the flag
			// true, while "Annie" sets it false.
			_echo = (_TB_DISPNAME.Text == EchoName());
		}

		/// <summary>
		/// Call before binding a contact: the boxes it fills, even a focused one, are not typing.
		/// </summary>
		public void StopEcho()
		{
			_echo = false;
		}

		/// <summary>
		/// "Last, First Middle", or the one part there is: last before first before middle.
		/// </summary>
		protected string EchoName()
		{
			// Worked examples: Ann, B, Lee gives "Lee, Ann B"; Ann, B with no last name gives
			// "Ann" and drops the middle; B alone gives "B".
			string f = _TB_FNAME.Text, m = _TB_MNAME.Text, l = _TB_LNAME.Text;
			if (f.Length > 0 && l.Length > 0) return (m.Length > 0) ? l + ", " + f + " " + m : l + ", " + f;
			if (l.Length > 0) return l;
			if (f.Length > 0) return f;
			return m;
		}

		// Only typing echoes: the echo is stopped while a contact is bound.
		private void NameChanged(object sender, EventArgs ea)
		{
			// Focus tells typing from code: a box set by code while unfocused does not echo.
			// Writing the display name below raises DispNameChanged, which leaves the flag alone
			// because focus stays on the name box.
			if (!_echo || !((Control)sender).Focused) return;
			_TB_DISPNAME.Text = EchoName();
			// The event is raised only after an echo, never for direct edits to the display name.
			if (NameEchoed != null) NameEchoed(this, EventArgs.Empty);
		}

		// A display name of the user's own stops the echo.
		private void DispNameChanged(object sender, EventArgs ea)
		{
			// Echo writes happen while a name box has focus, so only the user's own edit in this
			// box clears the flag.
			if (_TB_DISPNAME.Focused) _echo = false;
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._GROUP_NAME = new System.Windows.Forms.GroupBox();
			this._LABEL_FNAME = new System.Windows.Forms.Label();
			this._TB_FNAME = new System.Windows.Forms.TextBox();
			this._LABEL_MNAME = new System.Windows.Forms.Label();
			this._TB_MNAME = new System.Windows.Forms.TextBox();
			this._LABEL_LNAME = new System.Windows.Forms.Label();
			this._TB_LNAME = new System.Windows.Forms.TextBox();
			this._LABEL_DISPNAME = new System.Windows.Forms.Label();
			this._TB_DISPNAME = new System.Windows.Forms.TextBox();
			this._LABEL_JOB = new System.Windows.Forms.Label();
			this._TB_JOB = new System.Windows.Forms.TextBox();
			this._GROUP_TEL = new System.Windows.Forms.GroupBox();
			this._LABEL_MOBILE = new System.Windows.Forms.Label();
			this._TB_MOBILE = new System.Windows.Forms.TextBox();
			this._LABEL_HOMEPHONE = new System.Windows.Forms.Label();
			this._TB_HOMEPHONE = new System.Windows.Forms.TextBox();
			this._LABEL_BIZPHONE = new System.Windows.Forms.Label();
			this._TB_BIZPHONE = new System.Windows.Forms.TextBox();
			this._LABEL_BIZFAX = new System.Windows.Forms.Label();
			this._TB_BIZFAX = new System.Windows.Forms.TextBox();
			this._GROUP_EMAIL = new System.Windows.Forms.GroupBox();
			this._LABEL_EMAIL = new System.Windows.Forms.Label();
			this._TB_EMAIL = new System.Windows.Forms.TextBox();
			this._LABEL_EMAIL2 = new System.Windows.Forms.Label();
			this._TB_EMAIL2 = new System.Windows.Forms.TextBox();
			this._LABEL_EMAIL_SMS = new System.Windows.Forms.Label();
			this._TB_EMAIL_SMS = new System.Windows.Forms.TextBox();
			this._BTN_AVAIL = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _GROUP_NAME
			// 
			this._GROUP_NAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._GROUP_NAME.Controls.Add(this._LABEL_FNAME);
			this._GROUP_NAME.Controls.Add(this._TB_FNAME);
			this._GROUP_NAME.Controls.Add(this._LABEL_MNAME);
			this._GROUP_NAME.Controls.Add(this._TB_MNAME);
			this._GROUP_NAME.Controls.Add(this._LABEL_LNAME);
			this._GROUP_NAME.Controls.Add(this._TB_LNAME);
			this._GROUP_NAME.Controls.Add(this._LABEL_DISPNAME);
			this._GROUP_NAME.Controls.Add(this._TB_DISPNAME);
			this._GROUP_NAME.Controls.Add(this._LABEL_JOB);
			this._GROUP_NAME.Controls.Add(this._TB_JOB);
			this._GROUP_NAME.Location = new System.Drawing.Point(8, 8);
			this._GROUP_NAME.Name = "_GROUP_NAME";
			this._GROUP_NAME.Size = new System.Drawing.Size(376, 144);
			this._GROUP_NAME.TabIndex = 10;
			this._GROUP_NAME.TabStop = false;
			this._GROUP_NAME.Tag = "fts_condlg_groupbox_name";
			this._GROUP_NAME.Text = "*Name";
			// 
			// _LABEL_FNAME
			// 
			this._LABEL_FNAME.Location = new System.Drawing.Point(8, 22);
			this._LABEL_FNAME.Name = "_LABEL_FNAME";
			this._LABEL_FNAME.Size = new System.Drawing.Size(80, 16);
			this._LABEL_FNAME.TabIndex = 0;
			this._LABEL_FNAME.Tag = "fts_condlg_fname";
			this._LABEL_FNAME.Text = "*First Name";
			// 
			// _TB_FNAME
			// 
			this._TB_FNAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_FNAME.Location = new System.Drawing.Point(96, 20);
			this._TB_FNAME.Name = "_TB_FNAME";
			this._TB_FNAME.Size = new System.Drawing.Size(264, 20);
			this._TB_FNAME.TabIndex = 1;
			this._TB_FNAME.Tag = "t_contact_10_firstname";
			this._TB_FNAME.Text = "";
			// 
			// _LABEL_MNAME
			// 
			this._LABEL_MNAME.Location = new System.Drawing.Point(8, 46);
			this._LABEL_MNAME.Name = "_LABEL_MNAME";
			this._LABEL_MNAME.Size = new System.Drawing.Size(80, 16);
			this._LABEL_MNAME.TabIndex = 2;
			this._LABEL_MNAME.Tag = "fts_condlg_mi";
			this._LABEL_MNAME.Text = "*Middle";
			// 
			// _TB_MNAME
			// 
			this._TB_MNAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_MNAME.Location = new System.Drawing.Point(96, 44);
			this._TB_MNAME.Name = "_TB_MNAME";
			this._TB_MNAME.Size = new System.Drawing.Size(264, 20);
			this._TB_MNAME.TabIndex = 3;
			this._TB_MNAME.Tag = "t_contact_10_midname";
			this._TB_MNAME.Text = "";
			// 
			// _LABEL_LNAME
			// 
			this._LABEL_LNAME.Location = new System.Drawing.Point(8, 70);
			this._LABEL_LNAME.Name = "_LABEL_LNAME";
			this._LABEL_LNAME.Size = new System.Drawing.Size(80, 16);
			this._LABEL_LNAME.TabIndex = 4;
			this._LABEL_LNAME.Tag = "fts_condlg_lname";
			this._LABEL_LNAME.Text = "*Last Name";
			// 
			// _TB_LNAME
			// 
			this._TB_LNAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_LNAME.Location = new System.Drawing.Point(96, 68);
			this._TB_LNAME.Name = "_TB_LNAME";
			this._TB_LNAME.Size = new System.Drawing.Size(264, 20);
			this._TB_LNAME.TabIndex = 5;
			this._TB_LNAME.Tag = "t_contact_10_lastname";
			this._TB_LNAME.Text = "";
			// 
			// _LABEL_DISPNAME
			// 
			this._LABEL_DISPNAME.Location = new System.Drawing.Point(8, 94);
			this._LABEL_DISPNAME.Name = "_LABEL_DISPNAME";
			this._LABEL_DISPNAME.Size = new System.Drawing.Size(80, 16);
			this._LABEL_DISPNAME.TabIndex = 6;
			this._LABEL_DISPNAME.Tag = "fts_condlg_disp";
			this._LABEL_DISPNAME.Text = "*Display As";
			// 
			// _TB_DISPNAME
			// 
			this._TB_DISPNAME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_DISPNAME.Location = new System.Drawing.Point(96, 92);
			this._TB_DISPNAME.Name = "_TB_DISPNAME";
			this._TB_DISPNAME.Size = new System.Drawing.Size(264, 20);
			this._TB_DISPNAME.TabIndex = 7;
			this._TB_DISPNAME.Tag = "t_contact_10_dispname";
			this._TB_DISPNAME.Text = "";
			// 
			// _LABEL_JOB
			// 
			this._LABEL_JOB.Location = new System.Drawing.Point(8, 118);
			this._LABEL_JOB.Name = "_LABEL_JOB";
			this._LABEL_JOB.Size = new System.Drawing.Size(80, 16);
			this._LABEL_JOB.TabIndex = 8;
			this._LABEL_JOB.Tag = "fts_condlg_job";
			this._LABEL_JOB.Text = "*Job Title";
			// 
			// _TB_JOB
			// 
			this._TB_JOB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_JOB.Location = new System.Drawing.Point(96, 116);
			this._TB_JOB.Name = "_TB_JOB";
			this._TB_JOB.Size = new System.Drawing.Size(264, 20);
			this._TB_JOB.TabIndex = 9;
			this._TB_JOB.Tag = "t_contact_10_job";
			this._TB_JOB.Text = "";
			// 
			// _GROUP_TEL
			// 
			this._GROUP_TEL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._GROUP_TEL.Controls.Add(this._LABEL_MOBILE);
			this._GROUP_TEL.Controls.Add(this._TB_MOBILE);
			this._GROUP_TEL.Controls.Add(this._LABEL_HOMEPHONE);
			this._GROUP_TEL.Controls.Add(this._TB_HOMEPHONE);
			this._GROUP_TEL.Controls.Add(this._LABEL_BIZPHONE);
			this._GROUP_TEL.Controls.Add(this._TB_BIZPHONE);
			this._GROUP_TEL.Controls.Add(this._LABEL_BIZFAX);
			this._GROUP_TEL.Controls.Add(this._TB_BIZFAX);
			this._GROUP_TEL.Location = new System.Drawing.Point(8, 160);
			this._GROUP_TEL.Name = "_GROUP_TEL";
			this._GROUP_TEL.Size = new System.Drawing.Size(376, 120);
			this._GROUP_TEL.TabIndex = 19;
			this._GROUP_TEL.TabStop = false;
			this._GROUP_TEL.Tag = "fts_condlg_groupbox_tel";
			this._GROUP_TEL.Text = "*Phone";
			// 
			// _LABEL_MOBILE
			// 
			this._LABEL_MOBILE.Location = new System.Drawing.Point(8, 22);
			this._LABEL_MOBILE.Name = "_LABEL_MOBILE";
			this._LABEL_MOBILE.Size = new System.Drawing.Size(80, 16);
			this._LABEL_MOBILE.TabIndex = 11;
			this._LABEL_MOBILE.Tag = "fts_condlg_mobile";
			this._LABEL_MOBILE.Text = "*Mobile";
			// 
			// _TB_MOBILE
			// 
			this._TB_MOBILE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_MOBILE.Location = new System.Drawing.Point(96, 20);
			this._TB_MOBILE.Name = "_TB_MOBILE";
			this._TB_MOBILE.Size = new System.Drawing.Size(264, 20);
			this._TB_MOBILE.TabIndex = 12;
			this._TB_MOBILE.Tag = "t_contact_10_mobilephone";
			this._TB_MOBILE.Text = "";
			// 
			// _LABEL_HOMEPHONE
			// 
			this._LABEL_HOMEPHONE.Location = new System.Drawing.Point(8, 46);
			this._LABEL_HOMEPHONE.Name = "_LABEL_HOMEPHONE";
			this._LABEL_HOMEPHONE.Size = new System.Drawing.Size(80, 16);
			this._LABEL_HOMEPHONE.TabIndex = 13;
			this._LABEL_HOMEPHONE.Tag = "fts_condlg_homephone";
			this._LABEL_HOMEPHONE.Text = "*Home";
			// 
			// _TB_HOMEPHONE
			// 
			this._TB_HOMEPHONE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_HOMEPHONE.Location = new System.Drawing.Point(96, 44);
			this._TB_HOMEPHONE.Name = "_TB_HOMEPHONE";
			this._TB_HOMEPHONE.Size = new System.Drawing.Size(264, 20);
			this._TB_HOMEPHONE.TabIndex = 14;
			this._TB_HOMEPHONE.Tag = "t_contact_10_homephone";
			this._TB_HOMEPHONE.Text = "";
			// 
			// _LABEL_BIZPHONE
			// 
			this._LABEL_BIZPHONE.Location = new System.Drawing.Point(8, 70);
			this._LABEL_BIZPHONE.Name = "_LABEL_BIZPHONE";
			this._LABEL_BIZPHONE.Size = new System.Drawing.Size(80, 16);
			this._LABEL_BIZPHONE.TabIndex = 15;
			this._LABEL_BIZPHONE.Tag = "fts_condlg_bizphone";
			this._LABEL_BIZPHONE.Text = "*Business";
			// 
			// _TB_BIZPHONE
			// 
			this._TB_BIZPHONE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_BIZPHONE.Location = new System.Drawing.Point(96, 68);
			this._TB_BIZPHONE.Name = "_TB_BIZPHONE";
			this._TB_BIZPHONE.Size = new System.Drawing.Size(264, 20);
			this._TB_BIZPHONE.TabIndex = 16;
			this._TB_BIZPHONE.Tag = "t_contact_10_bizphone";
			this._TB_BIZPHONE.Text = "";
			// 
			// _LABEL_BIZFAX
			// 
			this._LABEL_BIZFAX.Location = new System.Drawing.Point(8, 94);
			this._LABEL_BIZFAX.Name = "_LABEL_BIZFAX";
			this._LABEL_BIZFAX.Size = new System.Drawing.Size(80, 16);
			this._LABEL_BIZFAX.TabIndex = 17;
			this._LABEL_BIZFAX.Tag = "fts_condlg_bizfax";
			this._LABEL_BIZFAX.Text = "*Fax";
			// 
			// _TB_BIZFAX
			// 
			this._TB_BIZFAX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_BIZFAX.Location = new System.Drawing.Point(96, 92);
			this._TB_BIZFAX.Name = "_TB_BIZFAX";
			this._TB_BIZFAX.Size = new System.Drawing.Size(264, 20);
			this._TB_BIZFAX.TabIndex = 18;
			this._TB_BIZFAX.Tag = "t_contact_10_bizfax";
			this._TB_BIZFAX.Text = "";
			// 
			// _GROUP_EMAIL
			// 
			this._GROUP_EMAIL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._GROUP_EMAIL.Controls.Add(this._LABEL_EMAIL);
			this._GROUP_EMAIL.Controls.Add(this._TB_EMAIL);
			this._GROUP_EMAIL.Controls.Add(this._LABEL_EMAIL2);
			this._GROUP_EMAIL.Controls.Add(this._TB_EMAIL2);
			this._GROUP_EMAIL.Controls.Add(this._LABEL_EMAIL_SMS);
			this._GROUP_EMAIL.Controls.Add(this._TB_EMAIL_SMS);
			this._GROUP_EMAIL.Location = new System.Drawing.Point(8, 288);
			this._GROUP_EMAIL.Name = "_GROUP_EMAIL";
			this._GROUP_EMAIL.Size = new System.Drawing.Size(376, 96);
			this._GROUP_EMAIL.TabIndex = 26;
			this._GROUP_EMAIL.TabStop = false;
			this._GROUP_EMAIL.Tag = "fts_condlg_groupbox_email";
			this._GROUP_EMAIL.Text = "*E-mail";
			// 
			// _LABEL_EMAIL
			// 
			this._LABEL_EMAIL.Location = new System.Drawing.Point(8, 22);
			this._LABEL_EMAIL.Name = "_LABEL_EMAIL";
			this._LABEL_EMAIL.Size = new System.Drawing.Size(80, 16);
			this._LABEL_EMAIL.TabIndex = 20;
			this._LABEL_EMAIL.Tag = "fts_condlg_email_prim";
			this._LABEL_EMAIL.Text = "*Primary";
			// 
			// _TB_EMAIL
			// 
			this._TB_EMAIL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_EMAIL.Location = new System.Drawing.Point(96, 20);
			this._TB_EMAIL.Name = "_TB_EMAIL";
			this._TB_EMAIL.Size = new System.Drawing.Size(264, 20);
			this._TB_EMAIL.TabIndex = 21;
			this._TB_EMAIL.Tag = "t_contact_10_email_primary";
			this._TB_EMAIL.Text = "";
			// 
			// _LABEL_EMAIL2
			// 
			this._LABEL_EMAIL2.Location = new System.Drawing.Point(8, 46);
			this._LABEL_EMAIL2.Name = "_LABEL_EMAIL2";
			this._LABEL_EMAIL2.Size = new System.Drawing.Size(80, 16);
			this._LABEL_EMAIL2.TabIndex = 22;
			this._LABEL_EMAIL2.Tag = "fts_condlg_email_other";
			this._LABEL_EMAIL2.Text = "*Other";
			// 
			// _TB_EMAIL2
			// 
			this._TB_EMAIL2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_EMAIL2.Location = new System.Drawing.Point(96, 44);
			this._TB_EMAIL2.Name = "_TB_EMAIL2";
			this._TB_EMAIL2.Size = new System.Drawing.Size(264, 20);
			this._TB_EMAIL2.TabIndex = 23;
			this._TB_EMAIL2.Tag = "t_contact_10_email_secondary";
			this._TB_EMAIL2.Text = "";
			// 
			// _LABEL_EMAIL_SMS
			// 
			this._LABEL_EMAIL_SMS.Location = new System.Drawing.Point(8, 70);
			this._LABEL_EMAIL_SMS.Name = "_LABEL_EMAIL_SMS";
			this._LABEL_EMAIL_SMS.Size = new System.Drawing.Size(80, 16);
			this._LABEL_EMAIL_SMS.TabIndex = 24;
			this._LABEL_EMAIL_SMS.Tag = "fts_condlg_email_sms";
			this._LABEL_EMAIL_SMS.Text = "*SMS";
			// 
			// _TB_EMAIL_SMS
			// 
			this._TB_EMAIL_SMS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._TB_EMAIL_SMS.Location = new System.Drawing.Point(96, 68);
			this._TB_EMAIL_SMS.Name = "_TB_EMAIL_SMS";
			this._TB_EMAIL_SMS.Size = new System.Drawing.Size(264, 20);
			this._TB_EMAIL_SMS.TabIndex = 25;
			this._TB_EMAIL_SMS.Tag = "t_contact_10_email_sms";
			this._TB_EMAIL_SMS.Text = "";
			// 
			// _BTN_AVAIL
			// 
			this._BTN_AVAIL.Location = new System.Drawing.Point(8, 400);
			this._BTN_AVAIL.Name = "_BTN_AVAIL";
			this._BTN_AVAIL.Size = new System.Drawing.Size(120, 24);
			this._BTN_AVAIL.TabIndex = 27;
			this._BTN_AVAIL.Tag = "fts_contacts_avail";
			this._BTN_AVAIL.Text = "*Availability";
			// 
			// designer_contact_general
			// 
			this.Controls.Add(this._GROUP_NAME);
			this.Controls.Add(this._GROUP_TEL);
			this.Controls.Add(this._GROUP_EMAIL);
			this.Controls.Add(this._BTN_AVAIL);
			this.Name = "designer_contact_general";
			this.Size = new System.Drawing.Size(392, 432);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
