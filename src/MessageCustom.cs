/*
 * Collects inspector-assigned message strings about sharing, store login, connectivity,
 * transactions and ad results, reached through a lazily found scene instance.
 */
using UnityEngine;


public class MessageCustom : MonoBehaviour
{
    #region MEMBERS
    private static MessageCustom _instance;
    public string FACEBOOK_SUCCESS_SHARE_MSG;
    public string FACEBOOK_CANCEL_LOGIN_MSG;
    public string FACEBOOK_FAIL_SHARE_MSG;

    public string FACEBOOK_SHARED_TEXT, FACEBOOK_SHARING;

    public string STORE_CONNECTING;
    public string GOOGLEPLAY_LOGIN_FAIL;
    public string GAMECENTER_LOGIN_FAIL;
    public string INTERNET_CONNECTION_FAIL, INTERNET_CONNECTION_CHECKING;
    // for sharing session
    public string THANK_YOU_FOR_SHARING_I_ADDED_HEARTS;
    public string THANK_YOU_FOR_SHARING_NO_NEW_USERS;
    // transaction
    public string TRANSACTION_FAIL;
    public string TRANSACTION_SUCCESS, TRANSACTION_PROCESSING;

    public string UNITY_ADS_RESULT_FAIL, UNITY_ADS_RESULT_SKIP;

    #endregion
    #region METHODS

    public static MessageCustom instance
    {
        get
        {
            if (_instance == null)
            {
                // Searches only while the cache is null; with no MessageCustom in the scene,
                // instance returns null, and a caller that reads a field from it throws.
                _instance = FindObjectOfType(typeof(MessageCustom)) as MessageCustom;
            }
            return _instance;
        }
    }
    #endregion
}
