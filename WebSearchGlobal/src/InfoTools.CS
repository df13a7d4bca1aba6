using System;
using System.Text;
using Microsoft.Win32 ;
using System.Net ;
using System.Web ;
using System.Windows.Forms ;
using System.Text.RegularExpressions;
using System.IO;

namespace WebSearchGlobal
{
    public class InfoTools
    {
		public string m_id_plugin;

		public InfoTools()
		{
			m_id_plugin = "";
		}

		public string NewGuid()
		{
			System.Guid snew = System.Guid.NewGuid();

			return snew.ToString();
		}

        public string GetVersionIE()
        {
            string keyName = @"SOFTWARE\Microsoft\Internet Explorer";
            string valueName = @"Version";

			try
			{
				RegistryKey key;
				key = Registry.LocalMachine.OpenSubKey(keyName);
				string version = (string)key.GetValue(valueName);
				key.Close();

				return version;
			}
			catch( System.NullReferenceException )
			{
				return null;
			}
        }

		public string GetVersionOS()
		{
			System.OperatingSystem os = System.Environment.OSVersion;
			string Name = "Unknown";
			int Minor;

			switch( os.Platform )
			{
			case System.PlatformID.Win32Windows:
				if( os.Version.Major == 4 )
				{
					Minor = os.Version.Minor;
					switch( Minor )
					{
					case 0:
						Name = "Windows 95";
						break;
					case 10:
						Name = "Windows 98";
						break;
					case 90:
						Name = "Windows Me";
						break;
					}
				}
				break;
			case System.PlatformID.Win32NT:
				{
					if( os.Version.Major == 4 ){
						Name = "Windows NT 4.0";
					}
					else if( os.Version.Major == 5 )
					{
						Minor = os.Version.Minor;
						switch( Minor )
						{
						case 0:
							Name = "Windows 2000";
							break;
						case 1:
							Name = "Windows XP";
							break;
						case 2	:
							Name = "Windows Server 2003";
							break;
						}
					}
					else if( os.Version.Major == 6 )
					{
						Minor = os.Version.Minor;
						if( Minor==0 )
						{
							Name = "Windows Vista";
						}
					}
					else
					{
						Name = "Windows NT " + os.Version.Major.ToString()+"."+os.Version.Minor.ToString();
					}
				}
				break;
			}

			Name = Name + "/Build" + os.Version.Build.ToString()+"/"+os.ServicePack;
			return Name;
		}

		private string ProcUserAgent()
        {
			string	sie, sos;

			sie = GetVersionIE();
			sos = GetVersionOS();

			return "MSIE " + sie + "; " + sos;
        }

		public static string ParamGetString(string aName, string aBuf)
		{
			string	rStr;
			Regex	rxMatch;
			Match	mMatch;

			string spattern = @"\<" + aName + @"\>(?<1>.*?)\<\/" + aName + @"\>" ;
			rStr = "";

			rxMatch = new Regex( spattern );
			mMatch = rxMatch.Match( aBuf );
			if( mMatch.Success==true )
			{
				rStr = mMatch.Groups[1].Value;
			}

			return rStr;
		}

		public static int ParamGetInt(string aName, string aBuf)
		{
			string	rStr;
			Regex	rxMatch;
			Match	mMatch;

			string spattern = @"\<" + aName + @"\>(?<1>.*?)\<\/" + aName + @"\>" ;
			rStr = "0";

			rxMatch = new Regex( spattern );
			mMatch = rxMatch.Match( aBuf );
			if( mMatch.Success==true )
			{
				rStr = mMatch.Groups[1].Value;
			}

			return Int32.Parse(rStr);
		}

		public static string HttpRequestGet( string aUrl, string aEncode)
		{
			string strResult;
			WebRequest	wRequest;
			WebResponse	wResponse;
			Stream		req;

			try
			{
				wRequest = WebRequest.Create( aUrl );
				wRequest.Method = "GET";
				wRequest.Timeout = 60000;
				wResponse = wRequest.GetResponse();
				req = wResponse.GetResponseStream();
				StreamReader	req2 = new StreamReader(req,Encoding.GetEncoding(aEncode));
				strResult = req2.ReadToEnd();
				req2.Close();
			}
			catch
			{
				strResult = "";
			}

			return strResult;
		}

		public string LoadPluginID()
		{
			string	id = "";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(Defines.cREGPATH, false);
			if( key!=null )
			{
				id = (string)key.GetValue("ID_Plugin", "");
				key.Close();
			}
			return id;
		}
		public string LoadPluginInstallPath()
		{
			string	id = "";
			RegistryKey key = Registry.LocalMachine.OpenSubKey(Defines.cREGPATH, false);
			if( key!=null )
			{
				id = (string)key.GetValue("InstallPath", "");
				key.Close();
			}
			return id;
		}
		public void	SavePluginID(string aID)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(Defines.cREGPATH);
			key.SetValue("ID_Plugin", aID);
			key.Close();
		}

		public string LoadUserID()
		{
			string	id = "";
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Defines.cREGPATH, false);
			if( key!=null )
			{
				id = (string)key.GetValue("UID", "");
				key.Close();
			}
			return id;
		}
		public void	SaveUserID(string aID)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Defines.cREGPATH);
			key.SetValue("UID", aID);
			key.Close();
		}

		public bool LoadRegistered()
		{
			string	id = "";
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Defines.cREGPATH, false);
			if( key!=null )
			{
				id = (string)key.GetValue("REGISTERED", "no");
				key.Close();
			}
			if( id!="yes" )	return false;
			return true;
		}
		public void	SaveRegistered()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Defines.cREGPATH);
			key.SetValue("REGISTERED", "yes");
			key.Close();
		}
		public void	SaveUnRegistered()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Defines.cREGPATH);
			key.SetValue("REGISTERED", "no");
			key.Close();
		}

		public void ProcRegisterPluginID()
        {
			if( LoadRegistered() )
			{
				return  ;
			}
			m_id_plugin = LoadPluginID();
			if( m_id_plugin=="" )
			{
				m_id_plugin = NewGuid();
				SavePluginID( m_id_plugin );
			}

			string		sres, sUrl;
			string		suseragent;

			suseragent = ProcUserAgent();
			suseragent = System.Web.HttpUtility.UrlEncode(suseragent);

			sUrl = Defines.cAPI_PLUGIN_INSTALL + m_id_plugin + "&userAgent=" + suseragent;

			Application.DoEvents();

			sres = HttpRequestGet( sUrl, "UTF-8");
			if( sres!="" )
			{
				int sret;
				
				sret = InfoTools.ParamGetInt("code", sres);
			}
        }

		// WEBAPIにユーザー情報の登録リクエストをする
		public bool	ProcRegisterUserInfo( UserTools aInfo )
		{
			bool		bResult;
			string		sres, sUrl;
			string		sid_plugin;

			int			iCode;

			sid_plugin = LoadPluginID();
			bResult = false;

			string		smail;

			smail = HttpUtility.UrlEncode(aInfo.m_mail);

			sUrl = Defines.cAPI_USER_REGISTER + sid_plugin
				+ "&userKey=" + aInfo.m_id_user
				+ "&email=" + smail
				+ "&dob=" + aInfo.m_year.ToString()
				+ "&gender=" + (aInfo.m_gender==0?"male":"female")
				+ "&state=" + string.Format("{0:00}", aInfo.m_state+1)
				+ "&subscribe=" + aInfo.m_ml_ok;

			sres = HttpRequestGet( sUrl, "UTF-8");
			if( sres=="" )	return false;
			iCode = InfoTools.ParamGetInt("code", sres);
			if( iCode==100 )
			{
				aInfo.m_registered = "yes" ;
				bResult = true;
			}

			return bResult;
		}

		public bool	ProcRegisterUserID( UserTools aInfo )
		{
			string		sres, sUrl;
			string		sid_plugin;

			sid_plugin = LoadPluginID();
			sres = "";

			sUrl = Defines.cAPI_USERID_REGISTER + sid_plugin
				+ "&userKey=" + aInfo.m_id_user ;

			sres = HttpRequestGet( sUrl, "UTF-8");
			if( sres=="" )	return false;

			return true;
		}
    }
}
