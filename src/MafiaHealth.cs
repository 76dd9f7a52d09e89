/*
 * Dead destroys the object at once; no health is kept.
 */
using UnityEngine;

public class MafiaHealth : MonoBehaviour {

    public void Dead () {
        Destroy (gameObject);
    }
}
