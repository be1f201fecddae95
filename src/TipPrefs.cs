/// <summary>
/// Three int-backed values: FLOATING is 0, INTEGER is 1, STRINGTYPE is 2.
/// </summary>
public enum TipPrefs : int { FLOATING, INTEGER, STRINGTYPE }
