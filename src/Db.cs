/// <summary>
/// The game's own save file, kept apart from the default one.
/// </summary>
public static class Db
{
    public static ES2Settings es2settings = new ES2Settings { fileName = "db.json" };
}
