// Stand-in for the publisher SDK's SelvaNexRegion enum (region), in the order of SelvaNex_REGION, which SelvaNex.KNInit casts to int.
public enum SelvaNexRegion
{
    US,
    CN,
    TW,
    JP,
    KO
}
