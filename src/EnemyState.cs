/// <summary>
/// What an enemy is doing: picking a point, walking to it, or chasing the player.
/// </summary>
public enum EnemyState
{
    DEFAULT,
    MOVING,
    CHASE
}
