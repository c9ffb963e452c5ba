/// <summary>
/// Behaves exactly as BaguetteWeaponScript, adding and overriding nothing.
/// </summary>
public class CrowbarWeaponScript : BaguetteWeaponScript
{
}
