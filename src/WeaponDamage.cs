/// <summary>
/// Holds a base damage amount and two flags, both false by default.
/// </summary>
public class WeaponDamage 
{
    public int baseDamage;
    public bool keepDamage=false;
    public bool ignoreInvincible = false;
}
