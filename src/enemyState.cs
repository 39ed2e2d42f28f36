/// <summary>
/// Five named values with no explicit numbers, so they run 0 to 4.
/// </summary>
public enum enemyState {IDLE, ATTK, FLEE, DEAD, SPAWN};
