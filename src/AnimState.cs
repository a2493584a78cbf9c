/// <summary>
/// Values of the animators' "AnimState" parameter.
/// </summary>
public enum AnimState
{
    IDLE = 0,
    WALKING = 1,
    TAKING_DAMAGE = 2,
    DIEING = 3,
    ATTACKING = 4
}
