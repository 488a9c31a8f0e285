using System;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Bw_Common;

namespace MibeRoWs
{
	/// <summary>
	/// Holds the registration result in public fields that the handlers below set before hiding the
	/// form.
	/// </summary>
	public class FrmLicence: System.Windows.Forms.Form
	{

		/// <summary>
		/// Set true only after the service has accepted a payment record in btnSave_Click.
		/// </summary>
		public bool _acceptedPayment = false;
		/// <summary>
		/// Set true when a key is accepted and saved, and false when the payment dialog is
		/// declined.
		/// </summary>
		public bool AppValid  = false;
		public bool CodeExit  = false;
		public bool ShowForm   = false;
		public bool NoTrial  = true;
		public string AppCaption  = "";
		public string Appname = "";
		public string AppKey = "";
		public string AppCopyright = "Copyright © 2010 - 2016 Example Software Ltd.";

		/// <summary>
		/// Does nothing if a client already exists. If construction throws, the exception is
		/// swallowed and fsClient stays null, so every caller checks for null again after calling
		/// this.
		/// </summary>
		public void MakeClient()
		{
			if (fsClient == null)
			{
				
				BasicHttpsBinding binding = new BasicHttpsBinding();
				// The endpoint address comes from a registry setting, with a fixed address as the
				// fallback.
				EndpointAddress endpointEndpoint = new EndpointAddress(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "Tips", "https://services.example/tips_wcf/ServiceTFM.svc/ssl"));

				try
				{
					fsClient = new ServiceTFMClient(binding, endpointEndpoint);
				}
				catch (Exception ex)
				{
					string s = ex.Message;
				}
				if (fsClient == null)
					return;

				fsClient.Endpoint.Address = endpointEndpoint;
				// The limits are applied to the binding the client actually holds, after
				// construction.
				if (fsClient.Endpoint.Binding is System.ServiceModel.BasicHttpsBinding)
				{
					BasicHttpsBinding binding2 = (BasicHttpsBinding)fsClient.Endpoint.Binding;

					binding2.MessageEncoding = WSMessageEncoding.Text;
					binding2.AllowCookies = true;
					// The 5,000,000-byte limit applies to message size, buffer size and array
					// length, and all four timeouts are set to 30 minutes.
					int maxSize = 5000000;
					TimeSpan TimeSpan = new TimeSpan(0, 30, 0);

					binding2.MaxReceivedMessageSize = maxSize;
					binding2.MaxBufferSize = maxSize;
					binding2.ReaderQuotas.MaxArrayLength = maxSize;
					binding2.CloseTimeout = TimeSpan;
					binding2.SendTimeout = TimeSpan;
					binding2.ReceiveTimeout = TimeSpan;
					binding2.OpenTimeout = TimeSpan;
				}
			}
		}

		//--- Client side logging -----------
		public int UserWnTipsId = 0;
		/// <summary>
		/// Looks up the user record by id, then logs Action against that record's iID. It returns
		/// silently if no client can be made or the lookup fails. The parameter, not the field of
		/// the same name, is the id used.
		/// </summary>
		public void SaveActionToTipsWs(string Action, int UserWnTipsId)
		{
				TIPS_WCF.CodeInfo UserData = new TIPS_WCF.CodeInfo();

				if (fsClient == null)
					MakeClient();
				if (fsClient == null)
					return;

				// fsClient is passed by reference, so the lookup may replace it; that is why it is
				// checked again before logging.
				bool Ret = TipsWs.GetUserById(UserWnTipsId, ref UserData, ref fsClient);
				if (Ret)
				{
						if (fsClient != null)
						{
							TIPS_WCF.UserLog log = new TIPS_WCF.UserLog();
							log.iCodeID = UserData.iID;
							log.sInfo = Action;

							fsClient.InsertLog(log);
						}
				}
		}


		//--------------------------------------------------------------------
		public Dictionary<string, string> ProjectsToUse = new Dictionary<string, string>();
		/// <summary>
		/// Language table handed in by SetLanguage and passed to every localized message lookup; it
		/// stays empty until SetLanguage is called.
		/// </summary>
		private ArrayList UserLng = new ArrayList();
		private ServiceTFMClient fsClient = null; 
		/// <summary>
		/// Registry base key. Each DoRun call appends the application name and a backslash, so
		/// DoRun is meant to run once per form.
		/// </summary>
		string rgval = "Software\\VnTpBw\\Classes\\";

		internal System.Windows.Forms.Button btnOrderKey;
		internal System.Windows.Forms.TextBox TxtLicCount;
		internal System.Windows.Forms.Button CmdCancel;
		internal System.Windows.Forms.Button btnSave;
		internal System.Windows.Forms.Label LblDays;
		internal System.Windows.Forms.Label lblKey;
		internal System.Windows.Forms.Label lblCode;
		internal System.Windows.Forms.TextBox TxtCRC;
		internal System.Windows.Forms.TextBox TxtBaseCode;
		internal System.Windows.Forms.GroupBox GrpLicencedTo;
		internal System.Windows.Forms.Label lblCompany;
		internal System.Windows.Forms.Label lblName;
		internal System.Windows.Forms.TextBox TxtCompany;
		internal System.Windows.Forms.TextBox TxtName;
		internal System.Windows.Forms.GroupBox GroupBox1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label lblContactUs;
		internal System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblGetKeyInfo;
		private System.ComponentModel.IContainer components = null;
		int Daysrun = 0;

		public FrmLicence()
		{
			InitializeComponent();
		}

		internal System.Windows.Forms.Label lblUserName;
		internal System.Windows.Forms.TextBox txtUsername;
		internal System.Windows.Forms.Label lblEmail;
		internal System.Windows.Forms.TextBox txtEmail;
		private CheckBox chkConfirmGotKey;
		/// <summary>
		/// If ApplicationName is empty, this returns after setting only the caption and username.
		/// rgval is left unextended and the machine code stays blank, so Get a Key then stops at
		/// the blank-code message.
		/// </summary>
		public void DoRun(string ApplicationName, string Username)
		{
			Appname = ApplicationName;
			this.Text = ApplicationName + " - License Registering.";
			txtUsername.Text = Username;

			if (Appname == "")
				return;

			rgval = rgval + Appname + "\\";
			GroupBox1.Text = AppCaption;
			linkLabel1.Text = AppCopyright;
			// The machine code is MakeCrc of "machine name + space + system info". This binds keys
			// checked in btnSave_Click to this machine.
			TxtBaseCode.Text = Bw_Common.InfoClass.MakeCrc(Bw_Common.InfoClass.fOSMachineName() + " " + Bw_Common.InfoClass.GetInfo());
			TxtName.Text = "";
			TxtCompany.Text = "";
			TxtCRC.Text = "";
		}

		/// <summary>
		/// Checks the connection first, then name, company, machine code and email in that order,
		/// reporting only the first blank field. Only then does it contact the service.
		/// </summary>
		private void btnOrderKey_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (fsClient == null)
				MakeClient();
			if (fsClient == null)
			{
				System.Windows.Forms.MessageBox.Show("No connection with server, try later..");
				return;
			}

			string Msg = "";
			if (TxtName.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblName.Text + " " + msgValue);
			}
			else if (TxtCompany.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblCompany.Text + " " + msgValue);
			}
			else if (TxtBaseCode.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblCode.Text + " " + msgValue);
			}
			else if (txtEmail.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblEmail.Text + " " + msgValue);
			}
			else
			{
				var bool1 = false;
				var bool2 = false;
				var bool3 = false;
				string sAppKey = "";
				// RecheckUser fills ProjectsToUse by reference, so old entries are cleared before
				// the call.
				this.ProjectsToUse.Clear();
				int CodeId = 0;
				// A true result means a registration already exists; CodeId then identifies it for
				// the resend.
				bool recheckOk = TipsWs.RecheckUser(Appname, TxtName.Text, TxtCompany.Text, TxtBaseCode.Text, txtUsername.Text, "", ref bool2, ref bool3, ref bool1, ref sAppKey, ref ProjectsToUse, ref CodeId);
				if (recheckOk)
				{
					if (fsClient == null)
						MakeClient();
					if (fsClient == null)
						return;
					TIPS_WCF.CodeInfo CodeInfos = new TIPS_WCF.CodeInfo();

					// On success the key box is cleared and the checkbox ticked. Through its
					// CheckedChanged handler, this reveals key entry and the save button.
					if (fsClient.SendNewEmail(out CodeInfos, CodeId, txtEmail.Text))
					{
						string msgValue = Bw_Common.CommonCmd.GetLanguageValue("Check your Email account and you will in a short time get an Email from us, with your key.", "BwLicence", "infoAcceptMail", UserLng);
						System.Windows.Forms.MessageBox.Show(msgValue);
						TxtCRC.Text = "";
						chkConfirmGotKey.Checked = true;
					}
				}
				else
				{

					if (fsClient == null)
						MakeClient();
					if (fsClient == null)
						return;

					// No existing registration, so a new record is built from the form fields with
					// logging on.
					TIPS_WCF.CodeInfo CodeInfos = new TIPS_WCF.CodeInfo();
					TIPS_WCF.CodeInfo TestCodeInfos = new TIPS_WCF.CodeInfo();

					CodeInfos.sName = TxtName.Text;
					CodeInfos.sCompany = TxtCompany.Text;
					CodeInfos.sAppCode = TxtBaseCode.Text;
					CodeInfos.sAppName = Appname;
					CodeInfos.sBWUser = txtUsername.Text;
					CodeInfos.sEmail = txtEmail.Text;
					CodeInfos.bBIMactivated = false;
					CodeInfos.bLogging = true;
					// The service generates the key from the record, and the key is stored in the
					// same record before it is inserted.
					CodeInfos.sAppKey = fsClient.GenerateKey(CodeInfos);
					TxtCRC.Text = CodeInfos.sAppKey;

					bool IsNew = true;
					int CodeId2 = 0;
					
					// IsNew tells the service to insert rather than update.
					bool test = fsClient.InsertInfo(out CodeId2, CodeInfos, IsNew);
					if (test == false)
					{
						System.Windows.Forms.MessageBox.Show("Somthing went wrong...");

					}
					else
					{
						// Verifies the inserted record with the service. If this fails after a
						// successful insert, the whole application exits.
						test = fsClient.CheckKey(out TestCodeInfos, CodeInfos);
						if (test == false)
						{
							System.Windows.Forms.MessageBox.Show("Pleace Contact us at 'support@services.example'");
							Application.Exit();
						}
						else
						{
							//All OK
							if (test == true)
							{
								// The log entry uses the id returned by CheckKey, not the one from
								// InsertInfo.
								TIPS_WCF.UserLog log = new TIPS_WCF.UserLog();
								log.iCodeID = TestCodeInfos.iID;
								log.sInfo = "Ordered Key|" + Appname + "|" + txtUsername.Text;
								fsClient.InsertLog(log);
							}
							TxtCRC.Text = "";
							chkConfirmGotKey.Checked = true;

							string msgValue = Bw_Common.CommonCmd.GetLanguageValue("Check your Email account and you will in a short time get an Email from us, with your key.", "BwLicence", "infoAcceptMail", UserLng);
							System.Windows.Forms.MessageBox.Show(msgValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Hides the form without touching AppValid, so the caller sees the registration as not
		/// valid.
		/// </summary>
		private void CmdStart_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Visible = false;
		}

		/// <summary>
		/// Checks connection, name and company first, then compares the uppercased key against two
		/// checksums. Example with name "A", company "B", count "1", app "X": the machine-free form
		/// is MakeCrc("A B 1 000000 X"). The machine-bound form replaces 000000 with the machine
		/// code. A match on the first saves after a Yes/No prompt, with no payment step. A mismatch
		/// on the second reports a wrong code. Otherwise the payment dialog decides the outcome.
		/// </summary>
		private void btnSave_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (fsClient == null)
				MakeClient();
			if (fsClient == null)
			{
				System.Windows.Forms.MessageBox.Show("No connection with server, try later..");
			}
			else if (TxtName.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblName.Text + " " + msgValue);
				TxtName.Focus();
			}
			else if (TxtCompany.Text == "")
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue(": Cannot be blank.", "BwLicence", "infoNoText", UserLng);
				System.Windows.Forms.MessageBox.Show(lblCompany.Text + " " + msgValue);
				TxtCompany.Focus();
			}
			else if (Bw_Common.InfoClass.MakeCrc(TxtName.Text + " " + TxtCompany.Text + " " + TxtLicCount.Text + " 000000 " + Appname) == TxtCRC.Text.ToUpper())
			{
				string msgValue = Bw_Common.CommonCmd.GetLanguageValue("Do you want to register new code?", "BwLicence", "infoNoText", UserLng);
				// Button2 makes No the default, so pressing Enter cancels the registration.
				System.Windows.Forms.DialogResult Answ = System.Windows.Forms.MessageBox.Show("Do you want to register new code?", "", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
				if (Answ == System.Windows.Forms.DialogResult.No)
				{
					return;
				}

				// Name, company and key are stored scrambled under the "Code" section of rgval.
				RegistryHelper.SaveSetting2(rgval, "Code", "Name", Bw_Common.InfoClass.Scramble(TxtName.Text));
				RegistryHelper.SaveSetting2(rgval, "Code", "Company", Bw_Common.InfoClass.Scramble(TxtCompany.Text));
				RegistryHelper.SaveSetting2(rgval, "Code", "Base", Bw_Common.InfoClass.Scramble(TxtCRC.Text));
				System.Windows.Forms.MessageBox.Show("Code OK.", "Code");
				this.Visible = false;
				CodeExit = false;
				AppValid = true;
			}
			//wrong code.
			else if (Bw_Common.InfoClass.MakeCrc(TxtName.Text + " " + TxtCompany.Text + " " + TxtLicCount.Text + " " + TxtBaseCode.Text + " " + Appname) != TxtCRC.Text.ToUpper())
			{
				System.Windows.Forms.MessageBox.Show("Wrong Code.", "");
			}
			//correct code.
			else
			{
				// FrmLicInfo's AcceptPayment is read after the modal dialog returns. Declining
				// hides this form with AppValid false and nothing saved.
				FrmLicInfo LicInfo = new FrmLicInfo(Appname);
				LicInfo.StartPosition = FormStartPosition.CenterParent;
				LicInfo.ShowDialog();
				bool _AcceptedPayment = LicInfo.AcceptPayment;
				LicInfo.Close();
				LicInfo.Dispose();
				if (_AcceptedPayment == false)
				{
					this.Visible = false;
					AppValid = false;
				}
				else
				{
					int CodeId = 0;
					var bool1 = false;
					var bool2 = false;
					var bool3 = false;
					string sAppKey = "";
					this.ProjectsToUse.Clear();
					// The registration is looked up again to get the CodeId the payment record
					// needs.
					bool recheckOk = TipsWs.RecheckUser(Appname, TxtName.Text, TxtCompany.Text, TxtBaseCode.Text, txtUsername.Text, "", ref bool2, ref bool3, ref bool1, ref sAppKey, ref ProjectsToUse, ref CodeId);
					if (recheckOk)
					{
						if (fsClient == null) MakeClient();
						if (fsClient != null)
						{
							TIPS_WCF.AcceptPayment AcceptPayment = new TIPS_WCF.AcceptPayment();
							AcceptPayment.iCodeID = CodeId;
							AcceptPayment.sAcceptComm = "";
							AcceptPayment.sAcceptTime = "";
							TIPS_WCF.AcceptPayment ret_AcceptPayment = new TIPS_WCF.AcceptPayment();
							// On success two log entries are written in order, "Accepted Payment"
							// then "Login". Every failure branch returns with the form still open
							// and nothing written to the registry.
							if (fsClient.InsertAcceptPayment(out ret_AcceptPayment, AcceptPayment))
							{
								{
									string tAcceptTime = ret_AcceptPayment.sAcceptComm;
									TIPS_WCF.UserLog log = new TIPS_WCF.UserLog();
									log.iCodeID = CodeId;
									log.sInfo = "Accepted Payment|" + Appname + "|" + txtUsername.Text;
									fsClient.InsertLog(log);
									log = new TIPS_WCF.UserLog();
									log.iCodeID = CodeId;
									log.sInfo = "Login|" + Appname + "|" + txtUsername.Text;
									fsClient.InsertLog(log);
									 _acceptedPayment = true;
								}
							}
							else
							{
								System.Windows.Forms.MessageBox.Show("Error in Accept Payment.");
								return;
							}
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Error when connection to Server.");
							return;
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Error when connection to Server.");
						return;
					}
					// Keeps the record id so SaveActionToTipsWs can log later actions for this
					// user.
					UserWnTipsId = CodeId;
					RegistryHelper.SaveSetting2(rgval, "Code", "Name", Bw_Common.InfoClass.Scramble(TxtName.Text));
					RegistryHelper.SaveSetting2(rgval, "Code", "Company", Bw_Common.InfoClass.Scramble(TxtCompany.Text));
					RegistryHelper.SaveSetting2(rgval, "Code", "Base", Bw_Common.InfoClass.Scramble(TxtCRC.Text));
					CodeExit = false;
					AppValid = true;
					this.Visible = false;

				}

			}
		}

		private void linkLabel1_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the fixed web page with the system's default handler.
			Process.Start("http://www.services.example/tipsfmcom/");
		}

		private void FrmLic_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Starts collapsed: the height ends three checkbox heights plus 10 below the
			// checkbox's top, and the key box and save button are hidden until the box is checked.
			this.Height = chkConfirmGotKey.Top + (chkConfirmGotKey.Height * 3) + 10;
			TxtCRC.Visible = false;
			btnSave.Visible = false;
		}

		private void CmdCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Visible = false;
		}

		private void chkConfirmGotKey_CheckedChanged(object sender, EventArgs e)
		{
			// Any typed key is discarded on every toggle, including the automatic tick from the
			// Get a Key handler.
			TxtCRC.Text = "";
			if (chkConfirmGotKey.Checked)
			{
				// Grows the form to fit the key box and save button below it.
				this.Height = TxtCRC.Top + (TxtCRC.Height * 2) + (btnSave.Height * 2) + 10;
				TxtCRC.Visible = true;
				btnSave.Visible = true;
			}
			else
			{
				this.Height = chkConfirmGotKey.Top + (chkConfirmGotKey.Height * 3) + 10;
				TxtCRC.Visible = false;
				btnSave.Visible = false;
			}
		}

		/// <summary>
		/// Close on a faulted WCF client can throw, so errors are ignored to let the form close
		/// regardless.
		/// </summary>
		private void FrmLicence_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (fsClient != null)
					fsClient.Close();
			}
			catch { }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOrderKey = new System.Windows.Forms.Button();
			this.TxtLicCount = new System.Windows.Forms.TextBox();
			this.CmdCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.LblDays = new System.Windows.Forms.Label();
			this.lblKey = new System.Windows.Forms.Label();
			this.lblCode = new System.Windows.Forms.Label();
			this.TxtCRC = new System.Windows.Forms.TextBox();
			this.TxtBaseCode = new System.Windows.Forms.TextBox();
			this.GrpLicencedTo = new System.Windows.Forms.GroupBox();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.TxtCompany = new System.Windows.Forms.TextBox();
			this.TxtName = new System.Windows.Forms.TextBox();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.lblContactUs = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblGetKeyInfo = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.chkConfirmGotKey = new System.Windows.Forms.CheckBox();
			this.GrpLicencedTo.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOrderKey
			// 
			this.btnOrderKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOrderKey.Location = new System.Drawing.Point(96, 316);
			this.btnOrderKey.Name = "btnOrderKey";
			this.btnOrderKey.Size = new System.Drawing.Size(112, 24);
			this.btnOrderKey.TabIndex = 2;
			this.btnOrderKey.Text = "Get a Key";
			this.btnOrderKey.Click += new System.EventHandler(this.btnOrderKey_Click);
			// 
			// TxtLicCount
			// 
			this.TxtLicCount.Location = new System.Drawing.Point(154, 563);
			this.TxtLicCount.Name = "TxtLicCount";
			this.TxtLicCount.Size = new System.Drawing.Size(96, 20);
			this.TxtLicCount.TabIndex = 23;
			this.TxtLicCount.Text = "1";
			this.TxtLicCount.Visible = false;
			// 
			// CmdCancel
			// 
			this.CmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CmdCancel.Location = new System.Drawing.Point(276, 423);
			this.CmdCancel.Name = "CmdCancel";
			this.CmdCancel.Size = new System.Drawing.Size(72, 24);
			this.CmdCancel.TabIndex = 3;
			this.CmdCancel.Text = "Cancel";
			this.CmdCancel.Click += new System.EventHandler(this.CmdCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(90, 423);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(109, 24);
			this.btnSave.TabIndex = 21;
			this.btnSave.Text = "Open With Key";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// LblDays
			// 
			this.LblDays.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LblDays.Location = new System.Drawing.Point(147, 536);
			this.LblDays.Name = "LblDays";
			this.LblDays.Size = new System.Drawing.Size(200, 24);
			this.LblDays.TabIndex = 20;
			// 
			// lblKey
			// 
			this.lblKey.Location = new System.Drawing.Point(17, 394);
			this.lblKey.Name = "lblKey";
			this.lblKey.Size = new System.Drawing.Size(64, 24);
			this.lblKey.TabIndex = 19;
			this.lblKey.Text = "Enter Key:";
			// 
			// lblCode
			// 
			this.lblCode.Location = new System.Drawing.Point(16, 497);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(64, 24);
			this.lblCode.TabIndex = 18;
			this.lblCode.Text = "Code:";
			// 
			// TxtCRC
			// 
			this.TxtCRC.Location = new System.Drawing.Point(93, 391);
			this.TxtCRC.Name = "TxtCRC";
			this.TxtCRC.Size = new System.Drawing.Size(255, 20);
			this.TxtCRC.TabIndex = 17;
			// 
			// TxtBaseCode
			// 
			this.TxtBaseCode.Location = new System.Drawing.Point(88, 497);
			this.TxtBaseCode.Name = "TxtBaseCode";
			this.TxtBaseCode.ReadOnly = true;
			this.TxtBaseCode.Size = new System.Drawing.Size(256, 20);
			this.TxtBaseCode.TabIndex = 16;
			this.TxtBaseCode.TabStop = false;
			// 
			// GrpLicencedTo
			// 
			this.GrpLicencedTo.Controls.Add(this.lblCompany);
			this.GrpLicencedTo.Controls.Add(this.lblName);
			this.GrpLicencedTo.Controls.Add(this.TxtCompany);
			this.GrpLicencedTo.Controls.Add(this.TxtName);
			this.GrpLicencedTo.Location = new System.Drawing.Point(12, 188);
			this.GrpLicencedTo.Name = "GrpLicencedTo";
			this.GrpLicencedTo.Size = new System.Drawing.Size(344, 88);
			this.GrpLicencedTo.TabIndex = 15;
			this.GrpLicencedTo.TabStop = false;
			this.GrpLicencedTo.Text = "Licence Information:";
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(8, 51);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(64, 24);
			this.lblCompany.TabIndex = 3;
			this.lblCompany.Text = "Company:";
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 19);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(64, 24);
			this.lblName.TabIndex = 2;
			this.lblName.Text = "Name:";
			// 
			// TxtCompany
			// 
			this.TxtCompany.Location = new System.Drawing.Point(80, 51);
			this.TxtCompany.Name = "TxtCompany";
			this.TxtCompany.Size = new System.Drawing.Size(256, 20);
			this.TxtCompany.TabIndex = 1;
			// 
			// TxtName
			// 
			this.TxtName.Location = new System.Drawing.Point(80, 19);
			this.TxtName.Name = "TxtName";
			this.TxtName.Size = new System.Drawing.Size(256, 20);
			this.TxtName.TabIndex = 0;
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.lblContactUs);
			this.GroupBox1.Controls.Add(this.linkLabel1);
			this.GroupBox1.Location = new System.Drawing.Point(12, 12);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(344, 65);
			this.GroupBox1.TabIndex = 14;
			this.GroupBox1.TabStop = false;
			// 
			// lblContactUs
			// 
			this.lblContactUs.AutoSize = true;
			this.lblContactUs.Location = new System.Drawing.Point(17, 40);
			this.lblContactUs.Name = "lblContactUs";
			this.lblContactUs.Size = new System.Drawing.Size(179, 13);
			this.lblContactUs.TabIndex = 1;
			this.lblContactUs.Text = "(Contact Us?, Press the link abowe.)";
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(17, 25);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(55, 13);
			this.linkLabel1.TabIndex = 0;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkLabel1";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lblGetKeyInfo);
			this.groupBox2.Location = new System.Drawing.Point(12, 117);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(344, 65);
			this.groupBox2.TabIndex = 25;
			this.groupBox2.TabStop = false;
			// 
			// lblGetKeyInfo
			// 
			this.lblGetKeyInfo.Location = new System.Drawing.Point(11, 16);
			this.lblGetKeyInfo.Name = "lblGetKeyInfo";
			this.lblGetKeyInfo.Size = new System.Drawing.Size(325, 37);
			this.lblGetKeyInfo.TabIndex = 1;
			this.lblGetKeyInfo.Text = "Fill inn the information and press the \r\n\'Get a Key\' button to obtain a valid Key" +
    ".";
			this.lblGetKeyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(20, 90);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(64, 24);
			this.lblUserName.TabIndex = 27;
			this.lblUserName.Text = "Username:";
			// 
			// txtUsername
			// 
			this.txtUsername.Enabled = false;
			this.txtUsername.Location = new System.Drawing.Point(92, 90);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(256, 20);
			this.txtUsername.TabIndex = 26;
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(17, 292);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(64, 24);
			this.lblEmail.TabIndex = 5;
			this.lblEmail.Text = "Email:";
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(95, 289);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(256, 20);
			this.txtEmail.TabIndex = 4;
			// 
			// chkConfirmGotKey
			// 
			this.chkConfirmGotKey.AutoSize = true;
			this.chkConfirmGotKey.Location = new System.Drawing.Point(96, 346);
			this.chkConfirmGotKey.Name = "chkConfirmGotKey";
			this.chkConfirmGotKey.Size = new System.Drawing.Size(76, 17);
			this.chkConfirmGotKey.TabIndex = 28;
			this.chkConfirmGotKey.Text = "I got a key";
			this.chkConfirmGotKey.UseVisualStyleBackColor = true;
			this.chkConfirmGotKey.CheckedChanged += new System.EventHandler(this.chkConfirmGotKey_CheckedChanged);
			// 
			// FrmLicence
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(363, 451);
			this.Controls.Add(this.chkConfirmGotKey);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.txtUsername);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnOrderKey);
			this.Controls.Add(this.TxtLicCount);
			this.Controls.Add(this.CmdCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.LblDays);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.lblCode);
			this.Controls.Add(this.TxtCRC);
			this.Controls.Add(this.TxtBaseCode);
			this.Controls.Add(this.GrpLicencedTo);
			this.Controls.Add(this.GroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmLicence";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "License Registering.";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLicence_FormClosing);
			this.Load += new System.EventHandler(this.FrmLic_Load);
			this.GrpLicencedTo.ResumeLayout(false);
			this.GrpLicencedTo.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// An empty WindowText keeps the current caption. The table stored here is also used by the
		/// message lookups in the click handlers.
		/// </summary>
		public void SetLanguage(string WindowText, ArrayList Useranguage)
		{
			if (WindowText != "")
				this.Text = WindowText;
			UserLng = Useranguage;

			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblContactUs, "BwLicence", "txtContactUS", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(GrpLicencedTo, "BwLicence", "txtLicencedTo", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblUserName, "BwLicence", "txtUserName", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblName, "BwLicence", "txtName", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblCompany, "BwLicence", "txtCompany", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblCode, "BwLicence", "txtCode", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(lblKey, "BwLicence", "txtKey", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnOrderKey, "BwLicence", "btnOrderKey", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnSave, "BwLicence", "btnSave", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(CmdCancel, "BwLicence", "btnCancel", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(chkConfirmGotKey, "BwLicence", "chkConfirmGotKey", UserLng);

			string newText = Bw_Common.CommonCmd.GetLanguageValue("Fill inn the information and press the \n 'Get a Key' button to obtain a valid Key.", "BwLicence", "lblGetKeyInfo", UserLng);
			// Translated text stores line breaks as a literal backslash-n, which is turned into a
			// real line break for the label.
			newText = newText.Replace(@"\n", "\r\n");
			lblGetKeyInfo.Text = newText;
		}

	}

}
