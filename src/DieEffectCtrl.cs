/*
 * TimeToDestory destroys the GameObject this component sits on.
 */
using UnityEngine;

public class DieEffectCtrl : MonoBehaviour {

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void TimeToDestory()
    {
        GameObject.Destroy(this.gameObject);
    }
}
