// Stand-in for the publisher SDK's SelvaNexError data class: an error reply (code and message); filled and read by the SelvaNex wrappers in src.
public class SelvaNexError
{
    public int Code;
    public string Description;
}
