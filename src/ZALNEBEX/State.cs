namespace ZALNEBEX
{
    /// <summary>The enemy's behaviour states.</summary>
    public enum State { Idle, Patrol, ChasePlayer, Attack }
}
