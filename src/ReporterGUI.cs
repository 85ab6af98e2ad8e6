/*
 * Forwards each OnGUI pass to the Reporter component on the same GameObject.
 */
using UnityEngine;


public class ReporterGUI : MonoBehaviour
{
	Reporter reporter;

	void Awake()
	{
		reporter = gameObject.GetComponent<Reporter>();
	}

	void OnGUI()
	{
		reporter.OnGUIDraw();
	}
}
