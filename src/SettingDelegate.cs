/// <summary>
/// Parameterless callback types for settings text, volume saving and settings in general.
/// </summary>
public delegate void DSettingText();

public delegate void SaveVolumeData();

public delegate void SettingDelegate();
