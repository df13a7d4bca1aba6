/*
 * Keeps a back/forward list of up to 50 search-page entries for the toolbar and sets its Prev and
 * Next buttons to match the cursor position. Add stores a new entry one past the cursor, so adding
 * after stepping back makes the later entries unreachable. PreviousHistory and NextHistory move
 * the cursor and return the entry there, or null when that move is not possible. Enabled only
 * switches the buttons and keeps the entries.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Web.Security;
using Microsoft.Win32;
using BandObjectLib;
using WebSearchTools;

namespace AuctionFinderBar
{
	/// <summary>
	/// 検索履歴を管理するクラス。 
	/// </summary>
	internal class SFSearchHistory
	{
		private const int HISTORY_SIZE = 50;

		#region field

		private CSearchPageInfo[] mHistory;
		private Toolbar mSF;
		private int mLength;
		private int mPointer;
		private bool mEnabled = true;

		#endregion
		#region constructor
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="aShoppingFinder"></param>
		/// [05/02/02]
		public SFSearchHistory(Toolbar aShoppingFinder)
		{
			mSF = aShoppingFinder;
			mHistory = new CSearchPageInfo[HISTORY_SIZE];
			Clear();
		}
		#endregion

		#region method
		/// <summary>
		/// メンバ変数の初期化。履歴を削除する
		/// </summary>
		/// [05/02/02]
		public void Clear()
		{
			mLength = 0;
			// A cursor of -1 means the list is empty, so the first Add pre-increments it to index
			// 0.
			mPointer = -1;
			mEnabled = true;
			EnableButton();
		}

		#region property

		/// <summary>
		/// 履歴の長さを取得する
		/// </summary>
		public int Length
		{
			get{return mLength;}
		}

		/// <summary>
		/// 機能の有効・無効を切り替える。無効にすると一時的に操作不能になる。
		/// 有効にすると、以前の履歴が復活する
		/// </summary>
		public bool Enabled
		{
			get{return mEnabled;}
			set
			{
				mEnabled = value;
				if(!mEnabled) // 無効なら
				{
					if(mSF!=null)
					{
						mSF.ButtonNext.Enabled=false;
						mSF.ButtonPrev.Enabled=false;
					}
				}
				else
				{
					EnableButton();
				}
			}
		}
		#endregion

		#region history Manage
		

		/// <summary>
		/// 新しい履歴を追加する。
		/// </summary>
		/// <param name="aSearchPageInfo"></param>
		/// [05/02/02]
		public void Add(CSearchPageInfo aSearchPageInfo)
		{
			// コピーを作成する。
			CSearchPageInfo temp = new CSearchPageInfo();
			// The list keeps its own instance filled through Copy rather than holding the caller's
			// reference.
			temp.Copy(aSearchPageInfo);

			// 先頭を含む要素を一つずらし、末尾に新しい項目を追加する。

			if(mPointer>=HISTORY_SIZE-1)
			{
				int i;
				// When the list is full, each entry moves down one slot, which drops the oldest.
				// The new entry goes into the last slot and the length stays at 50.
				for(i=0; i<HISTORY_SIZE-1; i++)
					mHistory[i] = mHistory[i+1];
				mHistory[mPointer] = temp;
			}
			else
			{
				mHistory[++mPointer] = temp;
				// This cuts the list off at the new entry. For example, with 5 entries and the
				// cursor at 2, the new entry goes to index 3 and the length becomes 4, dropping
				// the old entry at 4.
				mLength = mPointer + 1;
			}

			EnableButton();
		}

		/// <summary>
		/// 以前の履歴を取得する
		/// </summary>
		/// <returns></returns>
		/// [05/02/02]
		public CSearchPageInfo PreviousHistory()
		{
			if(!IsReadyPrevious())
				return null;
			
			--mPointer;
			EnableButton();
			return mHistory[mPointer];
		}

		/// <summary>
		/// 次の履歴を取得する。
		/// </summary>
		/// <returns></returns>
		/// [05/02/02]
		public CSearchPageInfo NextHistory()
		{
			if(!IsReadyNext())
				return null;

			++mPointer;
			EnableButton();
			return mHistory[mPointer];
		}

		#endregion

		/// <summary>
		/// ボタンの状態を現在の履歴に合わせる。
		/// 検索履歴を操作する前に呼び出す。
		/// </summary>
		/// [05/02/02]
		private void EnableButton()
		{
			if(mSF==null)
				return;
			mSF.ButtonPrev.Enabled = IsReadyPrevious();
			mSF.ButtonNext.Enabled = IsReadyNext();
		}

		/// <summary>
		/// 履歴を戻ることが可能かどうかを判定する。
		/// </summary>
		/// <returns>戻ることが可能ならtrue</returns>
		/// [05/02/02]
		private bool IsReadyPrevious()
		{
			return mLength>=2 && mPointer>=1;
		}

		/// <summary>
		/// 履歴の番号が進んでいるかどうかを判定する。
		/// </summary>
		/// <returns>番号が進んでいる</returns>
		/// [05/02/02]
		private bool IsReadyNext()
		{
			// For example, with a length of 4, a cursor of 2 or less can still step forward, up to
			// index 3.
			return mLength>=2 && mPointer<=mLength-2;
		}
		#endregion
	}
}
