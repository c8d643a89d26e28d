namespace Talbedex
{
    /// <summary>
    /// Consts are copied into referencing code at compile time, so changing one needs those callers
    /// rebuilt.
    /// </summary>
    public static class Security
    {
        // the server's key is not part of the project
        public const string kFormKey = "";
    }
}
