using UnityEngine;

public class CiviliansAI : MonoBehaviour {

    // One hit kills a civilian.
    public void GetDamage () {
        Destroy (gameObject);
    }
}
