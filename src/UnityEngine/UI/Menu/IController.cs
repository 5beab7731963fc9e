/*
 * MonoBehaviour base class for menu controllers. Awake runs Instantiate and then Initialize, and
 * Update forwards to OnUpdate, so subclasses override these hooks rather than Unity's messages. It
 * holds the target component and a switch speed that the setter clamps to the 0.5–2.5 range. Reset
 * picks up an IMenu on the same object when the component is added or reset in the editor.
 */
using UnityEngine;
namespace UnityEngine.UI.Menu{
	public abstract class IController : MonoBehaviour {

		/// <summary>
		/// 菜单
		/// </summary>
		[SerializeField][HideInInspector] protected Component m_Target;

		/// <summary>
		/// 菜单切换的速度(单位秒)
		/// </summary>
		[Range(0.5f,2.5f)][SerializeField][HideInInspector] protected float m_SwitchSpeed = 1;
		public Component target {get {return m_Target;} set {m_Target = value;}}
		public float switchSpeed {
			get {
				return m_SwitchSpeed;
			}
			set {
				value = Mathematic.Clamp(value, 0.5f, 2.5f);
				m_SwitchSpeed = value;
			}
		}

		void Awake(){
			Instantiate();
			Initialize();
		}
		void Update(){
			OnUpdate();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		protected virtual void Instantiate(){}

		/// <summary>
		/// 初始化
		/// </summary>
		protected virtual void Initialize(){}

		/// <summary>
		/// 刷新
		/// </summary>
		protected virtual void OnUpdate(){}

		protected virtual void Reset(){
			m_Target = GetComponent<IMenu>();
		}
	}
}
