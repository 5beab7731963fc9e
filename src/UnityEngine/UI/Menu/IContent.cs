using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// 控件数据基类
    /// </summary>
    public abstract class IContent
    {

    }
}
