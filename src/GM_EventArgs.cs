/*
 * Carries one queued UI event: its type, a user id, a string and extra arguments.
 */
using System;

public class GM_EventArgs
{
    public GM_TYPES Type;
    public int UID;
    public string str;
    public object[] args;
}
