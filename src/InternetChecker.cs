/*
 * Returns true only when the reachability verifier's status is NetVerified; any other status
 * returns false.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour {

    public static bool check()
    {
        if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            return true;
        else
            return false;
    }
}
