/*
 * A COM-visible browser helper object registers itself under the local machine's Browser Helper
 * Objects key. When the browser sites it, it stores the site as the InternetExplorer instance and
 * shows a browser bar identified by a fixed CLSID. GetSite returns the requested interface of that
 * stored browser, so SetSite must run before GetSite or ShowBrowserBar.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SHDocVw;

namespace AuctionFinderBar
{
	/// <summary>
	/// Browser helper object that opens the toolbar in every browser window it is sited in.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8CB2628D-036E-4479-A073-F8D932B8F4D0")]
	[ComVisible(true)]
	public class BHO : BandObjectLib.IObjectWithSite
	{
		// Registry location where the BHO should be registered for the local machine
		private const string BHOKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";

		#region Registration and unregistration
		
		[ComRegisterFunction]
		public static void RegisterBHO( Type t )
		{
			RegistryKey rk = Registry.LocalMachine.OpenSubKey( BHOKeyName, true );
			if ( rk == null ) 
				rk = Registry.LocalMachine.CreateSubKey( BHOKeyName );
			// The "B" format yields the braced form, e.g. {8CB2628D-036E-4479-A073-F8D932B8F4D0},
			// which is used as the subkey name.
			string guid = t.GUID.ToString( "B" );
			RegistryKey ourKey = rk.OpenSubKey( guid, true );
			if ( ourKey == null )
				ourKey = rk.CreateSubKey( guid );
			// NoExplorer set to 1 makes the object load in the browser but not in Windows
			// Explorer.
			ourKey.SetValue( "NoExplorer", 1 );
			rk.Close();
			ourKey.Close();
		}

		[ComUnregisterFunction]
		public static void UnregisterBHO( Type t )
		{
			RegistryKey rk = Registry.LocalMachine.OpenSubKey( BHOKeyName, true );
			string guid = t.GUID.ToString( "B" );
			if ( rk != null )
			{
				// Passing false means an already missing subkey raises no exception.
				rk.DeleteSubKey( guid, false );
				rk.Close();
			}
		}
		#endregion
		
		#region IObjectWithSite Members
		
		public void SetSite( object site )
		{
			// A null site releases the browser.
			if ( site != null )
			{
				explorer = (InternetExplorer) site;
				ShowBrowserBar( true );
			}
			else
				explorer = null;
		}
		
		public void GetSite( ref Guid guid, out object ppvSite )
		{
			IntPtr punk = Marshal.GetIUnknownForObject( explorer );			
			IntPtr pSite;
			Marshal.QueryInterface( punk, ref guid, out pSite );			
			// Each pointer is released once wrapped or queried, because QueryInterface and
			// GetObjectForIUnknown keep their own references.
			Marshal.Release( punk );
			ppvSite = pSite != IntPtr.Zero ? Marshal.GetObjectForIUnknown( pSite ) : null;
			if ( pSite != IntPtr.Zero )
				Marshal.Release( pSite );
		}
		
		#endregion
		
		#region internals		
		public void ShowBrowserBar( bool bShow )
		{
			object clsid = new Guid("B0294DB9-0413-4133-9E3D-71BAEA6CB07F").ToString("B");
			object show = bShow;
			object missing = null;
			// A show request first closes the bar, then the final call opens it; a hide request
			// makes only the final call, with false.
			if ( bShow == true )
			{
				object open = false;
				explorer.ShowBrowserBar( ref clsid, ref open, ref missing );
			}
			explorer.ShowBrowserBar( ref clsid, ref show, ref missing );
		}
		#endregion
		
		#region Members
		
		/// <summary>
		/// Set by SetSite and cleared to null when the browser releases the object.
		/// </summary>
		private SHDocVw.InternetExplorer explorer;
		
		#endregion
	
	}
}
