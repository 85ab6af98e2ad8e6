/// <summary>
/// Two score point kinds: Normal, numbered 0, and Special, numbered 1.
/// </summary>
public enum ScoreColorPointType { Normal, Special }
