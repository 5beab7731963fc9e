/*
 * Swaps pages by fading the source out first, and only then fading the next page in. Each step
 * continues in the previous fade's callback and carries the same NavigationInfor. After the source
 * fade, the flags set its visibility, option index and focus. A null next page ends the exchange
 * at that point. The next page is focused at the start when instantly is set, otherwise only once
 * its fade-in completes, and m_OnFinished is raised last.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 淡出然后淡入
	/// </summary>
	public class ExchangePage_FadeOutFadeIn : IExchangePage {
		public override void Execute(NavigationInfor infor,UnityAction<NavigationInfor> onFinished)
		{
			base.Execute(infor,onFinished);

			// The source stays operable during its fade only if it remains shown and the move is
			// not inoperative.
			infor.sourcePage.operating = !infor.hideSource && !infor.inoperative;

			// 进行当前菜单的淡出操作
			infor.sourcePage.FadeOut (OnSourceFadeOutFinished, infor);
		}

		/// <summary>
		/// 当前菜单淡出操作完成之后
		/// </summary>
		/// <param name="infor"></param>
		private void OnSourceFadeOutFinished(NavigationInfor infor) {
			// 将当前菜单设置为不可见
			infor.sourcePage.SetVisible(!infor.hideSource);
			// 若为IMenu类型，按参数重置选项或取消焦点
			var sMenu = infor.sourcePage as IMenu;
			if (sMenu != null) {
				if (infor.resetSourceIndex) {
					sMenu.ResetToFirstOption(!infor.defocusSource);
				} else if (infor.defocusSource) {
					sMenu.Defocus();
				}
			}

			// 处理下一个菜单为Null的情况
			if (infor.nextPage == null) {
				// 告知任务完成
				if (m_OnFinished != null) {
					m_OnFinished (infor);
				}
				return;
			}

			// 将菜单设置为操作状态
			if (infor.instantly) {
				infor.nextPage.operating = true;
				var nMenu = infor.nextPage as IMenu;
				if (nMenu != null) {
					nMenu.SetFocus();
				}
			}

			// 将菜单设置到画面最上方处并使其可见
			infor.nextPage.transform.GetComponent<RectTransform>().SetSiblingIndex(int.MaxValue);
			infor.nextPage.SetVisible(true);

			// 调用下一个画面的淡入操作
			infor.nextPage.FadeIn (OnNextFadeInFinished,infor);
		}

		/// <summary>
		/// 当下一个菜单淡入操作完成之后
		/// </summary>
		/// <param name="infor"></param>
		private void OnNextFadeInFinished(NavigationInfor infor) {
			// 当不为瞬间切换时，需要将下一组集合的操作权限打开
			if (!infor.instantly) {
				// 将菜单设置为操作状态
				infor.nextPage.operating = true;
				var nMenu = infor.nextPage as IMenu;
				if (nMenu != null) {
					nMenu.SetFocus();
				}
			}

			// 告知任务完成
			if (m_OnFinished != null) {
				m_OnFinished (infor);
			}
		}
	}
}
