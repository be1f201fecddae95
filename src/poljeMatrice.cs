/// <summary>
/// Mutable value type holding two int fields, x and y, which both default to zero.
/// </summary>
public struct poljeMatrice
{
    public int x;
    public int y;
}
