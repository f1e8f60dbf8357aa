using UnityEngine;

/// <summary>
/// The game's persistent data asset, shipped as Resources/SmartAssets/PersistentData.
/// </summary>
public class SmartAssets : ScriptableObject
{
}
