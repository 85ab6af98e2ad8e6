using UnityEngine;

public class OneClick : MonoBehaviour {

    /// <summary>
    /// Set in Start, so the toggles below must not run before Start.
    /// </summary>
    BoxCollider collider;

    void Start()
    {
        collider = GetComponent<BoxCollider>();
    }

	public void DisableCollider()
    {
        //enabled is a property, not a function
        collider.enabled = false;
    }

    public void EnableCollider()
    {
        //enabled is a property, not a function
        collider.enabled = true;
    }

}
