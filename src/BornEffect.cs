/*
 * DestorySelf destroys the GameObject this component sits on.
 */
using UnityEngine;

public class BornEffect : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void DestorySelf()
    {
        GameObject.Destroy(this.gameObject);
    }
}
