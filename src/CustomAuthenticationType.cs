/// <summary>
/// Byte-backed enum: Custom is 0 and None is 255, the largest byte.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,
    None = byte.MaxValue
}
