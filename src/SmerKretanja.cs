/// <summary>
/// Four int-backed values, Desno through Dole, numbered 0 to 3.
/// </summary>
public enum SmerKretanja : int { Desno, Levo, Gore, Dole }
