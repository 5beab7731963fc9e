using UnityEngine;
namespace UnityEngine.UI.Menu{
	/// <summary>
	/// 集成工具转接器
	/// </summary>
	public abstract class IIntegrationToolConverter : MonoBehaviour {
		#region Axis Func.
		/// <summary>
		/// 获得轴的值
		/// </summary>
		/// <param name="axis"></param>
		/// <param name="player"></param>
		/// <returns></returns>
		public abstract float GetAxis (EasyAxis axis,EPlayer player);

		/// <summary>
		/// 获得轴的值
		/// </summary>
		/// <param name="key"></param>
		/// <param name="player"></param>
		/// <returns></returns>
		public abstract float GetAxis (EasyKeyCode key,EPlayer player);
		#endregion

		#region Key Func
		/// <summary>
		/// 按键按下
		/// </summary>
		/// <param name="key"></param>
		/// <param name="player"></param>
		/// <returns></returns>
		public abstract bool GetKeyDown(EasyKeyCode key,EPlayer player);

		/// <summary>
		/// 按键松开
		/// </summary>
		/// <param name="key"></param>
		/// <param name="player"></param>
		/// <returns></returns>
		public abstract bool GetKeyUp(EasyKeyCode key,EPlayer player);
		#endregion
	}
}
