using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu
{
	/// <summary>
	///  iMenu. 匯航器。用來切換並管理頁面，防止使用者控制到不在操作中的菜單或按鈕。
	/// </summary>
	[DisallowMultipleComponent]
    [AddComponentMenu("UI/iMenu/Navigator")]
    public class Navigator : INavigator
    {
		//*********
		// SERIAL FIELD
		//*********
		[SerializeField, HideInInspector]
		private OnExchange m_OnExchange;
		[SerializeField, HideInInspector]
		private OnExchange m_OnExchangeFinished;
	
		//*********
		// PRIVATE FIELD
		//*********
		[HideInInspector, SerializeField]
		private bool m_PlayAutomatically = true; //, 是否自動轉至第一個頁面
		[SerializeField, HideInInspector]
		private List<PageData> m_PageDatas = new List<PageData> (); //, 頁面列表
		private int m_CloseCount; //, 關閉內嵌的頁面，關閉的個數
		private UnityAction m_OnCloseCallback; //, 關閉內嵌的頁面，完成時的回呼方法


		//*********
		// PUBLIC METHOD
		//*********
		/// <summary>
		///  開頭撥放時，是否自動撥放至第一頁面。
		/// </summary>
		public bool playAutomatically
		{
			get{ return m_PlayAutomatically; }
			set{ m_PlayAutomatically = value; }
		}
		/// <summary>
		///  頁面列表。
		/// </summary>
		public List<PageData> pageDatas
		{
			get{ return m_PageDatas; }
		}


		//*********
		// PROTECTED METHOD
		//*********
		/// <summary>
		///  初始化。
		/// </summary>
		protected override void Initialize()
		{
			// 初始化各頁面數據
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				// Entries without a source page are skipped, so they never get an index or
				// exchange callbacks and stay inert.
				if (m_PageDatas[i].sourcePage == null)
					continue;

				// The index passed is the list position, so reordering or removing entries after
				// this call leaves stale indices in the page data.
				m_PageDatas[i].Set(i, ExchangePageForClick, ExchangePageForChange);
			}

			// 開頭撥放時，播放第一頁面
			if (m_PlayAutomatically)
				OpenFirstPage ();
		}
		/// <summary>
        /// 添加一個頁面。
        /// </summary>
		/// <returns>回傳是否添加成功。</returns>
        /// <param name="data">Data.</param>
		public bool AddPageData(PageData data)
		{
			// Pages are keyed by source page, not by the data object: a second entry wrapping the
			// same page is rejected and false is returned.
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				if (m_PageDatas [i].sourcePage == data.sourcePage)
					return false;
			}

			m_PageDatas.Add (data);
			return true;
		}
		/// <summary>
		///  判斷是否包含一個頁面。
		/// </summary>
		/// <param name="page">Page.</param>
		public bool HavePageInNavigator(IPage page)
		{
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				if (m_PageDatas [i].sourcePage == page)
					return true;
			}

			return false;
		}
		/// <summary>
        /// 移除一個頁面。
        /// </summary>
        /// <param name="data">Data.</param>
        public void RemovePageData(PageData data)
        {
            // Only the first entry with a matching source page is removed; matching is by page, so
            // a different data object for the same page also removes it.
            for (int i = 0; i < m_PageDatas.Count; i++)
            {
                if (m_PageDatas[i].sourcePage == data.sourcePage)
                {
                    m_PageDatas.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// 以任一序號按鈕換頁。
        /// </summary>
        /// <param name="cellIndex">Cell index.</param>
        /// <param name="key">Key.</param>
        /// <param name="subIndex">Sub index.</param>
        /// <param name="infor">Infor.</param>
        private void ExchangePageForClick(int cellIndex, EasyKeyCode key, int subIndex, NavigationInfor infor)
		{
			IExchangePage exchange = null;
			// An unrecognised fade mode leaves the exchange null and Execute then throws, so every
			// new EFadeMode value needs a case here.
			switch (infor.fadeMode)
			{
				case EFadeMode.FadeOutFadeIn: exchange = new ExchangePage_FadeOutFadeIn (); break;
				case EFadeMode.FadeInFadeOut: exchange = new ExchangePage_FadeInFadeOut (); break;
				case EFadeMode.Simultaneously: exchange = new ExchangePage_Simultaneously (); break;
			}
			// The exchange listeners fire right after the transition starts, not when it ends; the
			// finished listeners fire from the completion callback.
			exchange.Execute (infor, OnExchangeFinished);

			m_OnExchange.Invoke (infor.sourcePage, infor.nextPage);
		}
		/// <summary>
        /// 滾軸換頁。
        /// </summary>
        /// <param name="cellIndex">Cell index.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="result">Result.</param>
        /// <param name="infor">Infor.</param>
        private void ExchangePageForChange(int cellIndex, EDirection direction, EChangeResult result, NavigationInfor infor)
		{
			IExchangePage exchange = null;
			// Kept in step with the click path: both build the exchange from the fade mode the
			// same way and raise the same events.
			switch (infor.fadeMode)
			{
				case EFadeMode.FadeOutFadeIn: exchange = new ExchangePage_FadeOutFadeIn (); break;
				case EFadeMode.FadeInFadeOut: exchange = new ExchangePage_FadeInFadeOut (); break;
				case EFadeMode.Simultaneously: exchange = new ExchangePage_Simultaneously (); break;
			}
			exchange.Execute (infor, OnExchangeFinished);

			m_OnExchange.Invoke (infor.sourcePage, infor.nextPage);
		}
		/// <summary>
        /// 換頁動畫結束。
        /// </summary>
        /// <param name="infor">Infor.</param>
        private void OnExchangeFinished(NavigationInfor infor)
		{
			m_OnExchangeFinished.Invoke (infor.sourcePage, infor.nextPage);
		}
		/// <summary>
        /// 開啟第一頁面。
        /// </summary>
        public void OpenFirstPage()
		{
			// With no pages nothing opens and no first-page callback ever runs.
			if (m_PageDatas.Count == 0)
				return;

			NavigationInfor infor = new NavigationInfor (); //, 匯航資料
			infor.nextPage = m_PageDatas [0].sourcePage;
			// The page is made visible before the fade starts so the fade-in is drawn from its
			// first frame.
			m_PageDatas [0].sourcePage.SetVisible (true);
            m_PageDatas[0].sourcePage.FadeIn(OnFirstPageFadeInFinished, infor);
		}
		/// <summary>
        /// 開啟第一頁完成。
        /// </summary>
        /// <param name="infor">匯航資料，其中的下一頁面為第一個頁面。</param>
        private void OnFirstPageFadeInFinished(NavigationInfor infor)
		{
            // The page is marked operating only after the fade-in ends, so input is not taken
            // mid-transition.
            infor.nextPage.operating = true;

            // Only menu pages take focus; a plain page ends here, operating but unfocused.
            IMenu menu = infor.nextPage as IMenu; //, 菜單類型頁面
			if (menu == null)
				return;
			
			menu.SetFocus ();
		}
		/// <summary>
		///  關閉活動中的頁面。
		/// </summary>
		/// <param name="onClose">關閉作業完成後的事件。</param>
		public void CloseActivityPages(UnityAction onClose)
		{
			// A second call before the first finishes replaces this callback, so the earlier
			// caller is never told.
			this.m_OnCloseCallback = onClose;

			// All operating pages are counted before any fade starts, so a fade that completes at
			// once cannot drop the count to zero early.
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				if (!m_PageDatas[i].sourcePage.operating)
					continue;

				// The counter is added to, not reset, so it relies on every earlier close having
				// run to completion.
				m_CloseCount++;
			}

			// If no page is operating, no fade starts, so the close callback is invoked at once.
			if (m_CloseCount == 0 && onClose != null)
				onClose.Invoke ();

			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				if (!m_PageDatas[i].sourcePage.operating)
					continue;

                NavigationInfor infor = new NavigationInfor(); //, 匯航資料
				infor.sourcePage = m_PageDatas[i].sourcePage;
				infor.defocusSource = true;
				infor.fadeMode = EFadeMode.FadeOutFadeIn;
				infor.hideSource = true;
				infor.inoperative = true;
				// Hidden and inoperative, the page stops taking input when its fade-out starts, as in the exchanges.
				infor.sourcePage.operating = false;
                m_PageDatas[i].sourcePage.FadeOut(OnCloseFinished, infor);
			}
		}
		/// <summary>
		///  關閉頁面完成。
		/// </summary>
		/// <param name="infor">帶有消失頁面的匯航資料。</param>
		private void OnCloseFinished(NavigationInfor infor)
		{
			// Each finished fade takes one from the count; the callback runs only when the last
			// one arrives.
			m_CloseCount--;
			
			if (infor.defocusSource)
			{
				IMenu menu = infor.sourcePage as IMenu; //, 菜單類型頁面
				if (menu != null)
					menu.Defocus ();
			}
			
			// hideSource true hides the page once its fade-out has finished, not before.
			infor.sourcePage.SetVisible (!infor.hideSource);
			if (m_CloseCount > 0)
				return;
			else if (m_OnCloseCallback != null)
				m_OnCloseCallback.Invoke ();
		}

		/// <summary>
		///  添加換頁監聽函式。
		/// </summary>
		/// <param name="onExchange">監聽函式。無回傳值，兩個參數。第一個代表離開的舊頁面，第二個代表進入的新頁面。</param>
		public void AddOnExchangeListener(UnityAction<IPage, IPage> onExchange)
		{
			m_OnExchange.AddListener (onExchange);
		}
		/// <summary>
		///  添加換頁完成監聽函式。
		/// </summary>
		/// <param name="onExchangeFinished">監聽函式。無回傳值，兩個參數。第一個參數代表離開的舊頁面，第二個代表進入的新頁面。</param>
		public void AddOnExchangeFinishedListener(UnityAction<IPage, IPage> onExchangeFinished)
		{
			m_OnExchangeFinished.AddListener (onExchangeFinished);
		}
		/// <summary>
		///  移除換頁監聽函式。
		/// </summary>
		/// <param name="onExchange">監聽函式。</param>
		public void RemoveOnExchangeListener(UnityAction<IPage, IPage> onExchange)
		{
			m_OnExchange.RemoveListener (onExchange);
		}
		/// <summary>
		///  移除換頁完成監聽函式。
		/// </summary>
		/// <param name="onExchangeFinished">監聽函式。</param>
		public void RemoveOnExchangeFinishedListener(UnityAction<IPage, IPage> onExchangeFinished)
		{
			m_OnExchangeFinished.RemoveListener (onExchangeFinished);
		}
		/// <summary>
		///  移除所有換頁監聽函式。
		/// </summary>
		public void RemoveAllOnExchangeListener()
		{
			m_OnExchange.RemoveAllListeners ();
		}
		/// <summary>
		///  移除所有換頁完成監聽函式。
		/// </summary>
		public void RemoveAllOnExchangeFinishedListener()
		{
			m_OnExchangeFinished.RemoveAllListeners ();
		}


		/// <summary>
		/// A concrete subclass is needed because Unity serializes only non-generic UnityEvent
		/// types.
		/// </summary>
		[Serializable]
		protected class OnExchange : UnityEvent<IPage, IPage> {}
		/// <summary>
		///  重置回第一個選項，且設定為無焦點狀態。
		/// </summary>
		public void ResetToFirstOption()
		{
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				IMenu menu = m_PageDatas[i].sourcePage as IMenu; //, 菜單類型頁面
				if (menu != null)
					menu.ResetToFirstOption();
			}
		}
		/// <summary>
		///  重置回第一個選項，且設定是否保有焦點。
		/// </summary>
		/// <param name="isFocus"></param>
		public void ResetToFirstOption(bool isFocus)
		{
			for (int i = 0; i < m_PageDatas.Count; i++)
			{
				IMenu menu = m_PageDatas[i].sourcePage as IMenu; //, 菜單類型頁面
				if (menu != null)
					menu.ResetToFirstOption(isFocus);
			}
		}
	}
}
