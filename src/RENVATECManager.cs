using UnityEngine;

/// <summary>
/// Holds the RENVATEC_API reference. RENVATEC_API.Awake assigns it, so renvatec stays null until that Awake has
/// run.
/// </summary>
public class RENVATECManager : MonoBehaviour {
    #region MEMBER VARIABLES
    private static RENVATECManager _instance;
    public RENVATEC_API renvatec;
    #endregion

    #region METHODS
    public static RENVATECManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(RENVATECManager)) as RENVATECManager;
            }
            return _instance;
        }
    }
    #endregion
}
