namespace WebSearchGlobal
{
	public class Defines
	{
		public const string cREGPATH = @"Software\IXTAVO,Inc.\AuctionFinderPlugin\";
		public const string cINSTALLPATH = @"NetPublisher\Modules\AuctionFinderPlugin\";

		public const string cAPI_PLUGIN_INSTALL		= "http://api.bidlookup.example/plugin/1.0/?page=Plugin&action=register&version=1.00&serial=";		// インストーラ
		public const string cAPI_BASE_URL			= "http://api.bidlookup.example/plugin/1.0/";												// ベースURL
		public const string cAPI_USER_REGISTER		= "http://api.bidlookup.example/plugin/1.0/?page=User&action=register&serial=";					// ユーザー登録
		public const string cAPI_USERID_REGISTER	= "http://api.bidlookup.example/plugin/1.0/?page=User&action=registerUserKey&serial=";			// ユーザーID登録
		public const string cAPI_PLUGIN_UNINSTALL	= "http://api.bidlookup.example/plugin/1.0/?page=Plugin&action=unregister&serial=";				// アンインストーラ
    }
}
