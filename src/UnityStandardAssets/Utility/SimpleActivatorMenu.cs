using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SimpleActivatorMenu : MonoBehaviour
    {
        // An incredibly simple menu which, when given references
        // to game objects in the scene
        public GUIText camSwitchButton;
        public GameObject[] objects;
        private int m_CurrentActiveObject;

        private void OnEnable()
        {
            // active object starts as first in array
            m_CurrentActiveObject = 0;
            // Only the label is set; active states stay as in the scene. An empty array throws.
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }
        

        public void NextCamera()
        {
            // toggle the current object, determine the next in array, set it to active,
            // then update the gui text.
            int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

            // Wraps past the last entry to 0 and leaves exactly one object active, e.g. with 3
            // objects, 2 goes to 0.
            for (int i = 0; i < objects.Length; i++)
            {
                objects[i].SetActive(i == nextactiveobject);
            }

            m_CurrentActiveObject = nextactiveobject;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;


        }
    }
}
