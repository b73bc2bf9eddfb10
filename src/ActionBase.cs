/*
 * Holds an action's ID, type, cooldown ID and time, and three string parameters as public fields,
 * with no logic.
 */
using System;
using System.Xml.Serialization;

public class ActionBase
{
    #region  XML Attribute Elements
    public int ActionID;
    public int ActionType;
    public int CooldownID;
    public int CooldownTime;
    public string param1;
    public string param2;
    public string param3;
    #endregion
}
