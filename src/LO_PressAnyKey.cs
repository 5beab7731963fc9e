/*
 * On any frame where a key goes down, plays the "PAK Fade-out" animation state and destroys the
 * assigned scriptObject.
 */
using UnityEngine;

public class LO_PressAnyKey : MonoBehaviour
{
    [Header("OBJECTS")]
    public GameObject scriptObject;
    public Animator animatorComponent;

    void Start ()
    {
        animatorComponent.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.anyKeyDown)
        {
            animatorComponent.Play("PAK Fade-out");
            Destroy(scriptObject);
        }
    }
}
