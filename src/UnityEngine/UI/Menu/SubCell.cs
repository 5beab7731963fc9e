/*
 * A clickable sub-element that reports its own serialized click parameter with every event.
 */
using UnityEngine;

namespace UnityEngine.UI.Menu
{
    [AddComponentMenu("UI/iMenu/SubCell")]
    public class SubCell : IClick
    {
        [SerializeField, HideInInspector]
        private int m_ClickParameter;

        public override int clickParameter
        {
            get { return m_ClickParameter; }
            set { m_ClickParameter = value; }
        }

        private void Reset()
        {
            // Takes the largest parameter among active SubCells under the parent, this one
            // included, and adds one: siblings with 1 and 3 give the new one 4.
            int maxParameter = 0;
            var siblings = this.transform.parent.GetComponentsInChildren<SubCell>();
            for (int i = 0; i < siblings.Length; i++)
            {
                if (siblings[i].clickParameter > maxParameter) maxParameter = siblings[i].clickParameter;
            }
            m_ClickParameter = maxParameter + 1;
        }
    }
}
