/// <summary>
/// Two named values with no explicit numbers, so they are 0 and 1.
/// </summary>
public enum enemyType {GRNT, GREN};
