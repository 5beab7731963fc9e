/*
 * Swaps pages by fading the next page in first, and only then fading the source page out. Each
 * step continues in the previous fade's callback and carries the same NavigationInfor. When there
 * is no next page, the code goes straight to the source fade-out. The next page gets operating
 * state and focus at the start when instantly is set; otherwise it gets them after the source has
 * faded out. m_OnFinished is raised last.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 淡入然后淡出
	/// </summary>
	public class ExchangePage_FadeInFadeOut : IExchangePage {
		public override void Execute(NavigationInfor infor,UnityAction<NavigationInfor> onFinished)
		{
			base.Execute(infor,onFinished);

			// The source stays operable during the exchange only if it remains shown and the
			// navigation is not marked inoperative.
			infor.sourcePage.operating = !infor.hideSource && !infor.inoperative;

			// 处理空参数
			if (infor.nextPage == null) {
				// This keeps the source fade-out and the completion callback running when there is
				// nothing to show.
				OnNextFadeInFinished (infor);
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
			infor.nextPage.FadeIn (OnNextFadeInFinished, infor);
		}

		/// <summary>
		/// 当下一个画面的淡入操作结束时
		/// </summary>
		/// <param name="infor"></param>
		private void OnNextFadeInFinished(NavigationInfor infor){
			// 进行当前画面的淡出操作
			infor.sourcePage.FadeOut (OnSourceFadeOutFinished, infor);
		}

		/// <summary>
		/// 当前画面淡出操作完成之后
		/// </summary>
		/// <param name="infor"></param>
		private void OnSourceFadeOutFinished(NavigationInfor infor) {
			// 将当前菜单设置为不可见
			infor.sourcePage.SetVisible(!infor.hideSource);
			// 若为IMenu类型，按参数重置选项或取消焦点
			var sMenu = infor.sourcePage as IMenu;
			if (sMenu != null) {
				if (infor.resetSourceIndex) {
					// A reset takes precedence over a plain Defocus. The first option keeps focus
					// only when defocusSource is false.
					sMenu.ResetToFirstOption(!infor.defocusSource);
				} else if (infor.defocusSource) {
					sMenu.Defocus();
				}
			}

			// 当不为瞬间切换时，需要将下一组集合的操作权限打开
			if (infor.nextPage != null && !infor.instantly) {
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
