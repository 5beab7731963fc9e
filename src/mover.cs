/*
 * Moves its object up at 0.3 units per second and destroys it after 1.3 seconds, so it rises about
 * 0.39 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mover : MonoBehaviour
{
    private Transform MiRuta;

    IEnumerator Start(){
        MiRuta = this.transform;
        yield return new WaitForSeconds(1.3f);
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        MiRuta.position += new Vector3(0 , 0.3f, 0)* Time.deltaTime;
    }
}
