/// <summary>
/// Seven values; weaponScript.setStats maps each one to a damage, rate and spread.
/// </summary>
public enum weapType {SEMI, LASE, GAUS, GREN, EPLS, EGRN, FISH};
