namespace Pet
{
    /// <summary>
    /// The summon operation of PetOperate_activepet: 1 calls the pet out, 2 puts it back, as
    /// GlobalTools.PetMessage_return reads the reply.
    /// </summary>
    public enum OPERATYPE
    {
        SUMMON = 1,
        BACK = 2,
    }
}
