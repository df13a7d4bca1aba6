using Microsoft.Win32 ;

namespace WebSearchGlobal
{
	public class UserTools
	{
		public int		m_gender;
		public int		m_year;
		public int		m_state;
		public string	m_mail;
		public string	m_id_user;
		public string	m_ml_ok;
		public string	m_registered;
		public string	m_id_plugin;

		public UserTools()
		{
			m_gender = -1;
			m_year = -1;
			m_state = -1;
			m_mail = "";
			m_id_user = "";
			m_ml_ok = "";
			m_registered = "";
			m_id_plugin = "";
		}
		public bool Load()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Defines.cREGPATH, false);
			if( key==null )	return false;

			try
			{
				m_gender = (int)key.GetValue("GENDER", -1);
				m_year = (int)key.GetValue("YEAR", -1);
				m_state = (int)key.GetValue("STATE", -1);
				m_mail = (string)key.GetValue("MAIL", "");
				m_id_user = (string)key.GetValue("UID", "");
				m_ml_ok = (string)key.GetValue("MLOK", "yes");
				m_registered = (string)key.GetValue("REGISTERED", "no");
			}
			catch
			{
			}
			key.Close();
			return true;
		}
		public void Save()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Defines.cREGPATH);
			key.SetValue("GENDER", m_gender);
			key.SetValue("YEAR", m_year);
			key.SetValue("STATE", m_state);
			key.SetValue("MAIL", m_mail);
			key.SetValue("UID", m_id_user);
			key.SetValue("MLOK", m_ml_ok);
			key.SetValue("REGISTERED", m_registered);
			key.Close();
		}
	}
}
