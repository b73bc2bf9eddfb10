public enum RShilianReturn
{
    /// <summary>
    /// Explicit codes 0–3; renumbering changes what each code means.
    /// </summary>
    OPEN = 0,
    PASS = 1,
    NOT_OPEN = 2,
    SUCCESS = 3
}
