// Stand-in for InternetReachabilityVerifier: net verified unless NET_OFFLINE=1.
using System;

public class InternetReachabilityVerifier {
	public enum Status { NetVerified, Offline, Error, PendingVerification, Mismatch }

	static readonly InternetReachabilityVerifier instance = new InternetReachabilityVerifier();
	public static InternetReachabilityVerifier Instance { get { return instance; } }

	public Status status {
		// No web request is made, unlike the real verifier.
		get { return Environment.GetEnvironmentVariable("NET_OFFLINE") == "1" ? Status.Offline : Status.NetVerified; }
	}
}
