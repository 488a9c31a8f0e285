using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using Bw_Common;

namespace MibeRoWs
{
	// The licence gate of the TIPS service (ServiceTFM), used at login and by the usage logging.
	public static class TipsWs
	{
		static ServiceTFMClient MakeClient()
		{
			return new ServiceTFMClient(new BasicHttpsBinding(), new EndpointAddress(RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Services", "Tips", "https://services.example/tips_wcf/ServiceTFM.svc/ssl")));
		}

		// True when the server knows this user with the licence stored by FrmLicence; otherwise the
		// licence form is shown, and its results are returned.
		public static bool GetWS(string Appname, string Username, ArrayList UserLng, ref bool UserBlocked, ref bool StatusFlag, ref bool PaymentAccepted, ref string Message, ref Dictionary<string, string> ProjectsToUse, ref int UserWnTipsId)
		{
			string rgval = "Software\\VnTpBw\\Classes\\" + Appname + "\\";
			string AppKey = InfoClass.Scramble(RegistryHelper.GetSetting2(rgval, "Code", "Base", ""));
			string BaseCode = InfoClass.MakeCrc(InfoClass.fOSMachineName() + " " + InfoClass.GetInfo());
			int CodeId = 0;
			if (RecheckUser(Appname, InfoClass.Scramble(RegistryHelper.GetSetting2(rgval, "Code", "Name", "")), InfoClass.Scramble(RegistryHelper.GetSetting2(rgval, "Code", "Company", "")), BaseCode, Username, "", ref UserBlocked, ref StatusFlag, ref PaymentAccepted, ref AppKey, ref ProjectsToUse, ref CodeId))
			{
				UserWnTipsId = CodeId;
				return true;
			}
			if (UserBlocked)
				return false;

			FrmLicence frm = new FrmLicence();
			frm.AppCaption = Appname;
			frm.DoRun(Appname, Username);
			frm.SetLanguage("", UserLng);
			frm.ShowDialog();
			PaymentAccepted = frm._acceptedPayment;
			UserWnTipsId = frm.UserWnTipsId;
			ProjectsToUse = frm.ProjectsToUse;
			bool valid = frm.AppValid;
			frm.Dispose();
			return valid;
		}

		public static bool ShowAcceptPayment(string Appname)
		{
			FrmLicInfo LicInfo = new FrmLicInfo(Appname);
			LicInfo.StartPosition = FormStartPosition.CenterScreen;
			LicInfo.ShowDialog();
			bool accepted = LicInfo.AcceptPayment;
			LicInfo.Dispose();
			return accepted;
		}

		// The code record of a user id. A client that fails is dropped (set to null).
		public static bool GetUserById(int UserWnTipsId, ref TIPS_WCF.CodeInfo UserData, ref ServiceTFMClient fsClient)
		{
			if (fsClient == null)
				fsClient = MakeClient();
			try
			{
				return fsClient.CheckUserByID(out UserData, UserWnTipsId);
			}
			catch (Exception)
			{
				fsClient.Abort();
				fsClient = null;
				return false;
			}
		}

		// Asks the server for the user of this application, name, company, machine code and
		// document-server user (and AppKey, when one is given). True when it is known and not blocked.
		public static bool RecheckUser(string Appname, string Name, string Company, string BaseCode, string Username, string BwCompany, ref bool UserBlocked, ref bool StatusFlag, ref bool PaymentAccepted, ref string AppKey, ref Dictionary<string, string> ProjectsToUse, ref int CodeId)
		{
			ServiceTFMClient client = MakeClient();
			TIPS_WCF.CodeInfo info = new TIPS_WCF.CodeInfo();
			info.sAppName = Appname;
			info.sName = Name;
			info.sCompany = Company;
			info.sAppCode = BaseCode;
			info.sBWUser = Username;
			info.sBWComp = BwCompany;
			info.sAppKey = AppKey;
			TIPS_WCF.CodeInfo found;
			StatusFlag = client.CheckUser(out found, info);
			if (StatusFlag)
			{
				UserBlocked = found.bBlocked;
				AppKey = found.sAppKey;
				CodeId = found.iID;
				PaymentAccepted = client.IsAccepted(CodeId);
				foreach (string Project in client.GetProjects(CodeId))
					ProjectsToUse[Project] = Project;
			}
			client.Close();
			return StatusFlag && !UserBlocked;
		}
	}
}
