namespace NtOrigin
{
    /// <summary>
    /// Holds the NtOrigin namespace, which ResourceDownloader names in a using directive; no type
    /// of it is used by the scripts.
    /// </summary>
    static class NtOriginNamespace
    {
    }
}
