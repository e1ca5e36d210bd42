/// <summary>
/// Layer numbers; enemies use 9, apart from the magnet's layer 8.
/// </summary>
public static class Layers
{
    public const int enemy = 9;
}
