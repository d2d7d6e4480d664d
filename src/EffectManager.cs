/*
 * Holds four effect prefabs and spawns one of them at a world position on request. The static
 * instance is set in Awake, so callers reach whichever EffectManager woke last.
 */
using UnityEngine;


public class EffectManager : MonoBehaviour {

    public static EffectManager getInstance
    {
        get
        {
            return m_Instance;
        }
    }


    private static EffectManager m_Instance;

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void BornEffect(EffectState type, Vector3 worldpos)
    {
        GameObject go =  null;

        // Each of the four listed states clones its own prefab; any other state leaves go null and
        // spawns nothing.
        switch(type)
        {
            case EffectState.EffectState_Born_1:
                go = GameObject.Instantiate(m_BornEffect1);
                break;
                
            case EffectState.EffectState_Born_2:
                go = GameObject.Instantiate(m_BornEffect2);
                break;

            case EffectState.EffectState_Die_1:
                go = GameObject.Instantiate(m_DieEffect1);
                break;

            case EffectState.EffectState_Die_2:
                go = GameObject.Instantiate(m_DieEffect2);
                break;
        }

        if(go!=null)
        {
            go.transform.position = worldpos;
        }
    }

    public GameObject m_BornEffect1;
    public GameObject m_BornEffect2;
    public GameObject m_DieEffect1;
    public GameObject m_DieEffect2;
}
