public static class Pooling
{
    /// <summary>
    /// One process-wide value, shared by every caller and thread.
    /// </summary>
    public static int CodeError;
}
