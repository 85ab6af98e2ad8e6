using UnityEngine;

/// <summary>
/// The settings panel: it slides its home in as the help panel does.
/// </summary>
public class SettingsMenuUI : HelpUI {
}
