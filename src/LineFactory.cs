/*
 * Creates the visible pieces of a player's trail. Each call clones either the straight prefab or
 * the corner prefab from that player's set and turns it about z to match the requested LineType.
 * It then activates the clone and returns its ShineLine component. The static instance is set in
 * Awake, so it must wake before anything calls BuildLine.
 */
using UnityEngine;


/// <summary>
/// 划线工厂
/// </summary>
public class LineFactory : MonoBehaviour {

    public static LineFactory getInstance
    {
        get
        {
            return m_Instance;
        }
    }

    private static LineFactory m_Instance = null;

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Returns null when the type matches no case or when the clone has no ShineLine component.
    /// </summary>
    public ShineLine BuildLine(LineType type, int playerindex)
    {
        ShineLine cachline = null;
        switch (type)
        {
            // The straight prefab is left unrotated for this type and turned 90 degrees for
            // UpAndDown.
            case LineType.LineType_LeftTAndRight:

                GameObject goLine1 = NewLine_L(playerindex);

                cachline = goLine1.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
                
                break;
            case LineType.LineType_UpAndDown:

                GameObject goLine2 = NewLine_L(playerindex);
                cachline = goLine2.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                }
                
                break;
            // Corner types share the _t prefab: RightAndUp uses its unrotated pose, and LeftAndUp,
            // LeftAndDown and RightAndDown turn it 90, 180 and 270 degrees.
            case LineType.LineType_LeftAndUp:

                GameObject goLine3 = NewLine_T(playerindex);
                cachline = goLine3.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                }
                
                break;
            case LineType.LineType_LeftAndDown:

                GameObject goLine4 = NewLine_T(playerindex);
                cachline = goLine4.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
                }
                
                break;
            case LineType.LineType_RightAndUp:

                GameObject goLine5 = NewLine_T(playerindex);
                cachline = goLine5.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
                
                break;
            case LineType.LineType_RightAndDown:

                GameObject goLine6 = NewLine_T(playerindex);
                cachline = goLine6.GetComponent<ShineLine>();
                if (cachline != null)
                {
                    cachline.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
                }
                
                break;
        }

        // Instantiate copies the prefab's active flag, so the clone is activated here in case the
        // prefab is stored inactive.
        if (cachline != null)
        {
            cachline.gameObject.SetActive(true);
        }

        return cachline;
    }

    #region Line

    /// <summary>
    /// Player index 0 takes the first prefab set; every other index, including -1, takes the
    /// second.
    /// </summary>
    GameObject NewLine_L(int playerindex)
    {
        if (playerindex==0)
        {
            return GameObject.Instantiate(LineInstance1_l);
        }
        else
            return GameObject.Instantiate(LineInstance2_l);
    }

    GameObject NewLine_T(int playerindex)
    {
        if (playerindex == 0)
        {
            return GameObject.Instantiate(LineInstance1_t);
        }
        else
            return GameObject.Instantiate(LineInstance2_t);
    }


    #endregion

    /// <summary>
    /// In each player's pair, the _l prefab serves the straight types and the _t prefab the corner
    /// types, as chosen in BuildLine.
    /// </summary>
    public GameObject LineInstance1_l;
    public GameObject LineInstance1_t;
    public GameObject LineInstance2_l;
    public GameObject LineInstance2_t;
}
