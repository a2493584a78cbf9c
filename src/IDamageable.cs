/// <summary>
/// Anything a bullet or a grenade blast can hurt.
/// </summary>
public interface IDamageable
{
    void TakeHit();
}
